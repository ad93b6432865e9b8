/*
 * Routes change notifications from per-event generators to per-category subscribers.
 * EventsGeneratorsFactoryBase creates one generator for every EventsID value, and all of them
 * share a single window-message event queue used for asynchronous raising. EventsMediator then
 * builds one ConcreteCategory per ChangesCategory, and each category hooks its handler onto the
 * Changes event of one or more generators, so one raised event can reach several categories. On
 * each notification a category calls its high-priority handlers before the normal ones. Categories
 * and their generator hooks are fixed in the constructor, and subscribing to a category not
 * created there throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using PMAdapterInterface.environment;
using PMAdapterInterface.portfolio;
using IxteTo.ActiveObject;


namespace PortfolioCommon
{


	/// <summary>
	/// Merges the events of several generators into one pair of subscriber lists; it keeps no state
	/// besides those two handler lists.
	/// </summary>
	internal class ConcreteCategory
	{
		public event ChangesHandler subsc_high_priority; // notificate subscribers in the thread that was generate events
		public event ChangesHandler subsc;

		public ConcreteCategory( IEventsGeneratorsFactory _sources, params EventsID[] arg )
		{
			Register( _sources, arg);
		}

		/// <summary>
		/// Adds on_event to each listed generator; an id repeated in the arguments is hooked twice,
		/// so subscribers would then receive that event twice.
		/// </summary>
		public void Register( IEventsGeneratorsFactory _sources, params EventsID[] arg )
		{
			foreach( var _event_id in arg )
			{ // assign to notification sources
				_sources.GetGenerator( _event_id).Changes += on_event;
			}
		}

		/// <summary>
		/// Both lists run synchronously, high-priority first; with no subscribers the event is
		/// simply dropped.
		/// </summary>
		void on_event(object data)
		{
			if( null != subsc_high_priority )
				subsc_high_priority(data);
			if( null != subsc )
				subsc(data);
		}
	}

	public class EventsGeneratorsFactoryBase : IEventsGeneratorsFactory, IDisposable
    {
        public EventsGeneratorsFactoryBase()
        {
			// Field initializers run before this body, so eventQueue already exists here and every
			// generator receives the same queue.
			foreach( EventsID id in Enum.GetValues(typeof(EventsID)) )
               eventGenerators.Add( id, new EventGenerator(eventQueue));
        }
 
		public IEventGenerator	GetGenerator( EventsID ID)
		{	return eventGenerators[ID]; }


		/// <summary>
		/// Stores changes providers for each type of change
		/// </summary>
		private readonly Dictionary<EventsID, EventGenerator> eventGenerators = new Dictionary<EventsID, EventGenerator>();
		private readonly ActiveObject eventQueue = new ActiveObjectOnWindowMessages(true);

		/// <summary>
		/// The flag makes repeated calls return without disposing the shared queue again.
		/// </summary>
		public virtual void Dispose()
		{
			if( disposed )
				return; 
			disposed = true; 
			eventQueue.Dispose(); 
		}
		private volatile bool disposed = false;
	}

	internal class EventsMediator : EventsGeneratorsFactoryBase, IChangesNotifier, IChangesNotifierHighPriority
	{
		readonly Dictionary<ChangesCategory, ConcreteCategory> categories = new Dictionary<ChangesCategory, ConcreteCategory>();


    	/// <summary>
    	/// Hooks the ids of the shared array first, then the extra ids; for example,
    	/// StrategyModeChanges listens to the six ids of eventSet plus ModeChanged.
    	/// </summary>
    	private void CreateCategory( ChangesCategory _cat, EventsID[] arg1, params EventsID[] arg2 )
		{
            ConcreteCategory cc = new ConcreteCategory(this, arg1);
            cc.Register(this, arg2);
			categories.Add( _cat, cc );
		}

		private void CreateCategory( ChangesCategory _cat,  params EventsID[] arg )
		{
            categories.Add(_cat, new ConcreteCategory(this, arg));
		}

		/// <summary>
		/// The base constructor has already filled the generator table, so GetGenerator succeeds
		/// for every id registered here; creating one category twice would make categories.Add
		/// throw.
		/// </summary>
		public EventsMediator()
		{
            EventsID[] eventSet = new EventsID[] 
            {
                EventsID.ArchiveStorageChanged,
                EventsID.StrategiesCollectionChange,
                EventsID.StrategyChange,
                EventsID.StrategyNameChanged,
                EventsID.SignalsCollectionChange, 
                EventsID.PMMSignalChanged
            };

			CreateCategory(ChangesCategory.ArchiveStorageChanged,	EventsID.ArchiveStorageChanged ); 
			CreateCategory( ChangesCategory.StrategyModeChanges,	eventSet, EventsID.ModeChanged); 
			CreateCategory( ChangesCategory.CalculationResultsChange,		EventsID.CalculationResultsChange, EventsID.StrategyChange, EventsID.StrategiesCollectionChange, EventsID.SignalsCollectionChange, EventsID.PMMSignalChanged, EventsID.ModeChanged); 

			CreateCategory( ChangesCategory.CurrentSelectionChange, EventsID.CurrentSelectionChange);
			CreateCategory( ChangesCategory.StrategiesCollectionChange,	EventsID.StrategiesCollectionChange);
			CreateCategory( ChangesCategory.GridErroneousRows,		EventsID.GridErroneousRows );
			CreateCategory( ChangesCategory.GridContentChange,		EventsID.GridContentChange );

			CreateCategory( ChangesCategory.StrategyNameChanged, EventsID.StrategyNameChanged, EventsID.StrategyChange); 
            CreateCategory( ChangesCategory.DefaultSymbolInfoChange, EventsID.DefaultSymbolInfoChange);

            CreateCategory( ChangesCategory.WorkspaceChange, eventSet, EventsID.WorkspaceChange );
            CreateCategory( ChangesCategory.WorkspaceNameChange, EventsID.WorkspaceNameChange);
            CreateCategory( ChangesCategory.ClipBoardContentChange,     EventsID.ClipBoardContentChange);

            CreateCategory( ChangesCategory.SignalsCollectionChange, EventsID.SignalsCollectionChange); 
            CreateCategory( ChangesCategory.StartRTCalc, EventsID.StartRTCalc);
            CreateCategory( ChangesCategory.StopRTCalc, EventsID.StopRTCalc);
            CreateCategory( ChangesCategory.PMMSignalChanged, EventsID.PMMSignalChanged);
            CreateCategory( ChangesCategory.CurrentModeChanged, EventsID.ModeChanged);
            CreateCategory( ChangesCategory.ProbablySignalsInputsChanged, EventsID.ProbablySignalsInputsChanged);
        }
 

        #region IChangesNotifier Members

        /// <summary>
        /// Adding the same handler twice makes it run twice per event; UnSubscribe removes one
        /// instance.
        /// </summary>
        public void Subscribe(ChangesCategory cat, ChangesHandler subscriber)
        {
            _verify(subscriber);
            categories[cat].subsc += subscriber;
        }

        public void SubscribeHighPriority(ChangesCategory cat, ChangesHandler subscriber)
        {
            _verify(subscriber);
            categories[cat].subsc_high_priority += subscriber;
        }

        /// <summary>
        /// Debug.Assert is conditional on DEBUG, so this check on the subscriber's target type name
        /// exists only in debug builds.
        /// </summary>
        static void _verify(ChangesHandler subscriber)
        {
            Debug.Assert( (!subscriber.Target.GetType().ToString().Contains("TreeView")) && (!subscriber.Target.GetType().ToString().Contains("GridView")) );
        }

        public void UnSubscribeHighPriority(ChangesCategory cat, ChangesHandler subscriber)
        {
            categories[cat].subsc_high_priority -= subscriber;
        }

        public void UnSubscribe(ChangesCategory cat, ChangesHandler subscriber)
        {
            categories[cat].subsc -= subscriber;
        }

        #endregion
    }
}
