/*
 * Puts a BindingSource in front of a DataSourceBindingATCPWrap so forms can bind to an
 * IDataSource<T> through the non-generic IDataSource interface. The constructor builds the
 * wrapping list, hooks its reload events, binds to it and only then loads the items. While a
 * reload runs, list-change notifications are switched off. When it finishes they are switched back
 * on with one ResetBindings call, so bound controls refresh once rather than per item.
 */
using System;
using System.Windows.Forms;


namespace ZendeDor.TradeManager.Binding
{
    /// <summary>
    /// BindingSource для IDataSource
    /// </summary>
    internal class DataSourceBindingATCPWrapEx<T> : BindingSource, IDataSource where T : IDentifiable
    {
        // внутри:
        // противоинтуитивность DataSource с типом T и Event, возвращающим IDataSource<T>
        private readonly DataSourceBindingATCPWrap<T> m_src;

        // external:
        public DataSourceBindingATCPWrapEx(IDataSource<T> _source, Comparison<T> _sort_order)
        {
            m_src = new DataSourceBindingATCPWrap<T>(_source, _sort_order);
            m_src.ReloadStart    += _src_StartDataChanging;
            m_src.ReloadComplete += _src_FinishDataChanging;


            // --- binding
            this.DataSource = m_src;

            // - reload
            m_src.Load();
        }

        /// <summary>
        /// Re-enables notifications first, then ResetBindings(false) tells bound controls to reread
        /// all items, since no schema change occurred.
        /// </summary>
        private void _src_FinishDataChanging(object sender, EventArgs e)
        {
            this.RaiseListChangedEvents = true;
            this.ResetBindings(false);
        }
        /// <summary>
        /// Suppresses the BindingSource's ListChanged events for the duration of a reload.
        /// </summary>
        private void _src_StartDataChanging(object sender, EventArgs e)
        {
            this.RaiseListChangedEvents = false;
        }

        /// <summary>
        /// The parameter is the standard disposing flag. When it is true, the handlers are unhooked
        /// and the wrapped list is disposed, which detaches it from the source.
        /// </summary>
        protected override void Dispose(bool disposed)
        {
            if (disposed)
            {
                m_src.ReloadComplete -= _src_FinishDataChanging;
                m_src.ReloadStart    -= _src_StartDataChanging;
                m_src.Dispose();
            }
            base.Dispose(disposed);
        }
        public event EventHandler ReloadStart
        {
            add      { m_src.ReloadStart += value; }
            remove   { m_src.ReloadStart -= value; }
        }
        public event EventHandler ReloadComplete
        {
            add      { m_src.ReloadComplete += value; }
            remove   { m_src.ReloadComplete -= value; }
        }
        /// <summary>
        /// При массовом обновлении -
        /// пауза перед началом обновления
        /// </summary>
        public event EventHandler StartDataChanging
        {
            add      { m_src.StartDataChanging += value; }
            remove   { m_src.StartDataChanging -= value; }
        }
        /// <summary>
        /// При массовом обновлении - завершение
        /// </summary>
        public event EventHandler FinishDataChanging
        {
            add      { m_src.FinishDataChanging += value; }
            remove   { m_src.FinishDataChanging -= value; }
        }

        /// <summary>
        /// Returns this BindingSource so callers bind to it rather than to the inner list.
        /// </summary>
        public object DataBindingObject
        {
            get { return this; }
        }
    }
}
