/*
 * A WinForms control that draws a portfolio's performance lines on a ZedGraph chart and keeps its
 * axes scaled while new data arrives. StartRT subscribes to each strategy collection's Changed
 * event, loads the LinesContainer, creates the curves and starts a 500 ms timer. Changed events
 * only raise a flag, and the timer tick turns that flag into one OnUpdateGraph call, which
 * refreshes the container and rescales X and Y. Mouse handlers add drag-zoom on the axis areas and
 * double-click auto-scaling, while autoX and autoY record whether the view should follow new data.
 * StopRT undoes StartRT and clears the curves and the container.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using PortfolioCommon.dialogs.Presenter;
using PortfolioCommon.dialogs.Presenter.tabs;
using PMAdapterInterface.portfolio;
using ZedGraph;

using System.Drawing.Drawing2D;

namespace PortfolioCommon.dialogs.controls {
    public partial class GraphPanel : UserControl {
        #region Private 

        /// <summary>
        /// The chart pane, cached from zg1 in the constructor; every scale read and write in this
        /// class goes through it.
        /// </summary>
        private GraphPane myPane;

        #endregion

        // Data for building graph
        readonly private LinesContainer container = new LinesContainer(  );
        // flag for checking is graph allow updating
        private bool is_lock = false;
        // flag for checking is strategies changed
        volatile bool m_strategies_changed = false;
        // timer for checking is strategies changed
        System.Windows.Forms.Timer m_graph_timer;

        // Internal scales variables
        enum eZoomScaleMode {
              /// <summary>
              /// ZSNone means no drag is in progress; ZSX and ZSY mean a left-button drag started
              /// over the X or the Y axis area.
              /// </summary>
              ZSNone
            , ZSX
            , ZSY
        }

        /// <summary>
        /// Set on mouse-down, read on every mouse-move, and reset to ZSNone on mouse-up or by
        /// ResetZoomState.
        /// </summary>
        eZoomScaleMode m_zoom_mode;
        /// <summary>
        /// Pixel offset already passed to OnZoom in the current drag, so each move sends only the
        /// increment. Example: moves at offsets 5 and then 8 send 5 and then 3.
        /// </summary>
        int old_delta = 0;
        /// <summary>
        /// Visible X width in whole points, floored at 3, recomputed in MyZoomEvent.
        /// </summary>
        int curr_delta = 0;        

        /// <summary>
        /// Mouse-down point of the current drag; drag offsets are measured from it and it is passed
        /// as the zoom position.
        /// </summary>
        PointF m_mouse_pos;

        // Graph scale control
        bool autoX = true;
        /// <summary>
        /// autoY (like autoX above) means the view follows the data. AutoScaleY refits Y to the
        /// visible points only while autoY is true, and OnUpdateGraph rescales an axis only while
        /// its flag is true.
        /// </summary>
        bool autoY = true;

        // Сurrecy sign (default:'USD')
        string m_curr_sign = "$";

        #region Constructor

        public GraphPanel(  ) {
            InitializeComponent(  );

            myPane = zg1.GraphPane;
            myPane.IsFontsScaled = false;

            myPane.Legend.Border.IsVisible = false;
            myPane.Legend.Position = LegendPos.BottomCenter;

            myPane.TitleGap = 0;
            myPane.TitleAlignH = AlignH.Left;
            myPane.TitleAlignV = AlignV.Center;
            myPane.Title.IsVisible = false;
            myPane.Title.Text = "Performance Graph";
            myPane.Title.FontSpec.StringAlignment = StringAlignment.Near;

            myPane.Title.FontSpec.Border.IsVisible = true;
            myPane.Title.FontSpec.Size = 24;
            myPane.Title.FontSpec.FontColor = Color.White;
            myPane.Title.FontSpec.Fill = new Fill(Color.DarkGray);

            myPane.XAxis.Title.Text = "Date Time";
            // DateAsOrdinal makes X positions point indexes, which is why X scale values are
            // compared with TimeLine.Count throughout the class.
            myPane.XAxis.Type = AxisType.DateAsOrdinal;

            myPane.YAxis.Title.Text = "Equity(" + m_curr_sign + ")";

            // Add gridlines to the plot, and make them gray
            myPane.XAxis.MajorGrid.IsVisible = true;
            myPane.XAxis.MajorGrid.DashStyle = DashStyle.Custom;
            myPane.XAxis.MajorGrid.Color = Color.DarkGray;
            myPane.XAxis.MajorGrid.DashOn = 5;
            myPane.XAxis.MajorGrid.DashOff = 2;
            myPane.XAxis.MinorGrid.IsVisible = false;

            myPane.YAxis.MajorGrid.IsVisible = true;
            myPane.YAxis.MajorGrid.DashStyle = DashStyle.Custom;
            myPane.YAxis.MajorGrid.Color = Color.DarkGray;
            myPane.YAxis.MajorGrid.DashOn = 5;
            myPane.YAxis.MajorGrid.DashOff = 2;
            myPane.YAxis.MinorGrid.IsVisible = false;

            myPane.YAxis.Scale.FontSpec.FontColor = Color.Black;
            myPane.YAxis.Title.FontSpec.FontColor = Color.Black;

            myPane.YAxis.Scale.IsUseTenPower = true;
            myPane.YAxis.Title.IsOmitMag = false;

            // Добавляем поля вокруг данных по осям X и Y.
            // Без этого широкие (как Simple, Candle) и высокие ( High ,Low ) графики могут 
            // обрезать "хвосты"
            myPane.XAxis.Scale.MinGrace = 0.01;
            myPane.XAxis.Scale.MaxGrace = 0.1;
            myPane.YAxis.Scale.MinGrace = 0.01;
            myPane.YAxis.Scale.MaxGrace = 0.01;

            // Draw tics pointing out
            myPane.YAxis.MajorTic.IsOpposite = false;
            // Draw tics pointing out
            myPane.YAxis.MinorTic.IsOpposite = false;

            // Align the Y axis labels so they are flush to the axis            
            myPane.YAxis.MajorGrid.IsZeroLine = false;
            myPane.YAxis.Scale.Align = AlignP.Inside;

            // Устанавливаем мин и макс насильно
            myPane.YAxis.Scale.Min = -30;
            // This -30..30 range holds only until data arrives; AutoScaleY replaces it.
            myPane.YAxis.Scale.Max = 30;
            // Форматируем ось Y (как денежные единицы)
            myPane.YAxis.Scale.IsUseTenPower = false;
            myPane.YAxis.Scale.FormatAuto = false;
            myPane.YAxis.Scale.Mag = 0;
            myPane.YAxis.Scale.MagAuto = false;
            // Auto formatting and magnitude are off, so labels show two decimals with no
            // power-of-ten factor.
            myPane.YAxis.Scale.Format = @"# ### ### ###.00";

            // Убираем правую ось (Y2)
            myPane.Y2Axis.IsVisible = false;

            myPane.IsPenWidthScaled = false;

            //Fill the chart background with white
            myPane.Chart.Fill = new Fill( Color.White );
                        
            // ZedGraph support functions
            zg1.IsShowHScrollBar = true;
            zg1.IsShowVScrollBar = false;
            zg1.IsShowPointValues = true;
            // These handlers replace ZedGraph's default zoom, restore and context-menu behaviour
            // with this class's scaling rules.
            zg1.PointValueEvent += MyPointValueHandler;            
            zg1.ContextMenuBuilder += MyContextMenuBuilder;
            zg1.ZoomEvent += MyZoomEvent;
            zg1.RestoreScaleEvent += Zg1OnRestoreScaleEvent;

            #region Zoom control zg1 by scales

            // Mouse handlers that drive the axis drag-zoom state machine through m_zoom_mode.
            zg1.MouseDoubleClick += Zg1OnMouseDoubleClick;
            zg1.MouseDownEvent += Zg1OnMouseDownEvent;
            zg1.MouseMoveEvent += Zg1OnMouseMoveEvent;
            zg1.MouseUpEvent += Zg1OnMouseUpEvent;
            zg1.MouseWheel += Zg1OnMouseWheel;

            #endregion

            // SetSize gives the chart a 10-pixel margin; AxisChange then recomputes axes from the
            // settings above.
            SetSize(  );
            zg1.AxisChange(  );
            zg1.Invalidate(  );

            // The timer is created with the designer container so it is disposed with the control;
            // it does not run until StartRT starts it.
            m_graph_timer = new System.Windows.Forms.Timer( components );
            m_graph_timer.Tick += MGraphTimerOnTick;            
        }
    
        #endregion

        /// <summary>
        /// is_lock is held for the length of the wheel zoom so OnUpdateGraph does not rescale the
        /// axes during it.
        /// </summary>
        void Zg1OnMouseWheel( object sender, MouseEventArgs mouseEventArgs ) {
            is_lock = true;
            zg1.OnZoom( sender, mouseEventArgs, false );
            is_lock = false;
        }

        /// <summary>
        /// Several Changed events within one interval give a single redraw. The flag is cleared
        /// before the update, so a change that arrives during the update is picked up on the next
        /// tick.
        /// </summary>
        void MGraphTimerOnTick( object sender, EventArgs eventArgs ) {
            if(m_strategies_changed) {
                m_strategies_changed = false;
                OnUpdateGraph(  );
            }
        }
        
        /// <summary>
        /// Returns at once while is_lock is set, and redraws only when UpdateLines reports a change
        /// and the container holds data.
        /// </summary>
        void OnUpdateGraph(  ) {
            if(is_lock) return;
            if(container.UpdateLines(  ) && !container.Empty) { 
                //Sets layout logic of this control.
                SuspendLayout(  );
                //Add/Update lines
                AddLines( container.AllLines );
                //autoX
                if(autoX) {
                    // For example, with Max 110 and 112 points, delta is -3; AutoScaleX treats a
                    // negative delta as "use range/6".
                    double delta = myPane.XAxis.Scale.Max - container.TimeLine.Count - 1;
                    AutoScaleX(delta);
                }
                if(autoY) {
                    // Auto scale only y (inside x scale)
                    AutoScaleY(  );
                }
                ResumeLayout(  );
                zg1.Refresh(  );
            }
        }

        /// <summary>
        /// Only sets the volatile flag; the work happens on the next timer tick.
        /// </summary>
        void StrategiesOnChanged( IStrategyAT[] items, int[] indexes ) {
            m_strategies_changed = true;          
        }

        #region Zoom control zg1 by scales

        /// <summary>
        /// Ends a drag. Returning false leaves the default ZedGraph handling in place.
        /// </summary>
        bool Zg1OnMouseUpEvent( ZedGraphControl sender, MouseEventArgs mouseEventArgs ) {
            is_lock = false;
            if(container.Empty) return false;
            m_zoom_mode = eZoomScaleMode.ZSNone;
            return false;
        }

        /// <summary>
        /// ZSX uses the horizontal offset from the drag start, and ZSY uses start.Y minus e.Y, so
        /// dragging up is positive. The offset is passed to OnZoom as the wheel delta of a
        /// synthetic event at the start point. Any move outside a drag resets the zoom state.
        /// </summary>
        bool Zg1OnMouseMoveEvent( ZedGraphControl sender, MouseEventArgs e ) {
            if(container.Empty) return false;
            is_lock = true;
            switch(m_zoom_mode) {
                case eZoomScaleMode.ZSX: {
                    int delta_x = ( int )( e.X - m_mouse_pos.X) / 1;
                    if(delta_x != 0) {
                        MouseEventArgs a = new MouseEventArgs(
                                MouseButtons.None
                              , 0
                              , ( int )m_mouse_pos.X
                              , ( int )m_mouse_pos.Y
                              , delta_x - old_delta
                            );

                        zg1.OnZoom( sender, a, true );
                        old_delta = delta_x;
                    }
                }
                break;
                case eZoomScaleMode.ZSY: {
                    int delta_Y = ( int )( m_mouse_pos.Y - e.Y ) / 1;
                    if(delta_Y != 0) {
                        zg1.SuspendLayout(  );
                        MouseEventArgs a = new MouseEventArgs(
                                MouseButtons.None
                              , 0
                              , ( int )m_mouse_pos.X
                              , ( int )m_mouse_pos.Y
                              , delta_Y - old_delta
                            );

                        zg1.OnZoom( sender, a, true );
                        old_delta = delta_Y;
                        zg1.ResumeLayout(  );
                    }
                }
                    break;
                default:
                    ResetZoomState(  );
                    break;
            }
            is_lock = false;
            return false;
        }

        /// <summary>
        /// Clears the drag mode and the accumulated offset and ends the control's scale zoom; it is
        /// called on every non-drag mouse event.
        /// </summary>
        void ResetZoomState(  ) {
            m_zoom_mode = eZoomScaleMode.ZSNone;
            old_delta = 0;
            zg1.OnStopScaleZoom(  );
        }

        /// <summary>
        /// A left press over the Y or X axis area starts a drag and returns true, so ZedGraph
        /// handles the event no further. Any other press resets the zoom state.
        /// </summary>
        bool Zg1OnMouseDownEvent( ZedGraphControl sender, MouseEventArgs e ) {
            if(container.Empty) return false;
            if(e.Button == MouseButtons.Left) {
                switch(zg1.GetMousePosRelativeChart( e )) {
                    case ZedGraphControl.eRelativePos.Y:
                        is_lock = true;
                        m_zoom_mode = eZoomScaleMode.ZSY;
                        m_mouse_pos = e.Location;
                        zg1.OnStartScaleZoom( m_mouse_pos );
                        is_lock = false;
                        return true;
                    case ZedGraphControl.eRelativePos.X:
                        is_lock = true;
                        m_zoom_mode = eZoomScaleMode.ZSX;
                        m_mouse_pos = e.Location;
                        zg1.OnStartScaleZoom( m_mouse_pos );
                        is_lock = false;
                        return true;
                    default:
                        ResetZoomState(  );
                        break;
                }
            } else {
                ResetZoomState(  );
            }
            return false;
        }


        /// <summary>
        /// Over the chart, the whole view is auto-scaled; over a visible Y or X axis, only that
        /// axis is. A double-click on the legend does nothing.
        /// </summary>
        void Zg1OnMouseDoubleClick( object sender, MouseEventArgs e ) {
            ResetZoomState(  );
            if(container.Empty) return;
            is_lock = true;
            switch(zg1.GetMousePosRelativeChart( e )) {
                // Auto scale all
                case ZedGraphControl.eRelativePos.Chart:
                    AutoScaleToAllGraph( );
                    break;
                // Auto scale y
                case ZedGraphControl.eRelativePos.Y:
                    if(myPane.YAxis.IsVisible) AutoScaleY(  );
                    break;
                case ZedGraphControl.eRelativePos.X:
                    if(myPane.XAxis.IsVisible) AutoControlScaleX(  );
                    break;
                case ZedGraphControl.eRelativePos.Legend:
                    break;
            }
            is_lock = false;
        }

        #endregion

        /// <summary>
        /// Restore-scale is routed to this class's own full auto-scale, under is_lock.
        /// </summary>
        void Zg1OnRestoreScaleEvent( object sender, EventArgs eventArgs ) {
            if(container.Empty) return;
            is_lock = true;                     // lock graph updating
            AutoScaleToAllGraph(  );     
            is_lock = false;                    // unlock graph updating        
        }

        #region ZedGraph support functions
        /// <summary>
        /// Sizes zg1 to the client area minus 10 pixels on each side.
        /// </summary>
        private void SetSize(  ) {
            // Leave a small margin around the outside of the control
            zg1.Location = new System.Drawing.Point( 10, 10 );
            zg1.Size = new System.Drawing.Size( this.ClientRectangle.Width - 20,
                    this.ClientRectangle.Height - 20 );
        }

        /// <summary>
        /// Empty body, so the menu ZedGraph builds is shown unchanged.
        /// </summary>
        void MyContextMenuBuilder( ZedGraphControl control, ContextMenuStrip menuStrip, Point mousePt,
                ZedGraphControl.ContextMenuObjectState objState ) {
        }

        /// <summary>
        /// Picks the X label format from the time span between the first and last visible points,
        /// with scale Min/Max clamped to valid indexes. The span is checked against ZedGraph's
        /// default range thresholds from coarsest to finest.
        /// </summary>
        void CalcXScleFormat(  ) {
            if(container.Empty) return;
            // Format X scale
            string s = ZedGraph.Scale.Default.FormatYearYear;
            // With no time points, the year-year format is used.
            if(container.TimeLine.Count == 0) {
                myPane.XAxis.Scale.FormatAuto = false;
                myPane.XAxis.Scale.Format = s;
            } else {
                int x1 = ( int )myPane.XAxis.Scale.Min;
                int x2 = ( int )myPane.XAxis.Scale.Max;
                if(x1 < 0) x1 = 0;
                if(x2 >= container.TimeLine.Count) x2 = container.TimeLine.Count - 1;

                if(x1 < container.TimeLine.Count && x2 < container.TimeLine.Count) {
                    double rX = Math.Abs( container.TimeLine[x2] - container.TimeLine[x1] );

                    if(rX > ZedGraph.Scale.Default.RangeYearYear) s = ZedGraph.Scale.Default.FormatYearYear;
                    else if(rX > ZedGraph.Scale.Default.RangeYearMonth) s = ZedGraph.Scale.Default.FormatYearMonth;
                    else if(rX > ZedGraph.Scale.Default.RangeMonthMonth) s = ZedGraph.Scale.Default.FormatMonthMonth;
                    else if(rX > ZedGraph.Scale.Default.RangeDayDay) s = "d";
                    else if(rX > ZedGraph.Scale.Default.RangeDayHour) s = "g";
                    else if(rX > ZedGraph.Scale.Default.RangeHourHour) s = "g";
                    else if(rX > ZedGraph.Scale.Default.RangeHourMinute) s = "g";
                    else if(rX > ZedGraph.Scale.Default.RangeMinuteMinute) s = "G";
                    else if(rX > ZedGraph.Scale.Default.RangeMinuteSecond) s = "G";
                    else if(rX > ZedGraph.Scale.Default.RangeSecondSecond) s = "HH:mm:ss.f";
                    else s = "HH:mm:ss.ffffzzz";

                    myPane.XAxis.Scale.FormatAuto = false;
                    myPane.XAxis.Scale.Format = s;
                } else {
                    myPane.XAxis.Scale.FormatAuto = false;
                    myPane.XAxis.Scale.Format = @"d";
                }

                // Zooming in is limited to 3 points, or to all points when there are fewer than 3.
                myPane.XAxis.Scale.MinViewRange = ( container.TimeLine.Count > 3 ) ? 3 : container.TimeLine.Count;
            }
        }
        
        /// <summary>
        /// Prevent user zooming more than 3 intervals and more than time line range in (x)
        /// </summary>
        /// <param name="control"></param>
        /// <param name="oldState"></param>
        /// <param name="newState"></param>
        void MyZoomEvent( ZedGraphControl control, ZoomState oldState, ZoomState newState ) {
            if(container.Empty) return;

            CalcXScleFormat(  );

            // X is calced by scales in autoX mode
            int xMax = container.TimeLine.Count - 1;
            // The width is floored at 3 to match the minimum view range set in CalcXScleFormat.
            curr_delta = ( int )myPane.XAxis.Scale.Max - ( int )myPane.XAxis.Scale.Min;
            if(curr_delta < 3) curr_delta = 3;
            // autoX stays on only while the last point index lies inside the visible range;
            // scrolling away from the newest data stops the view from following it.
            autoX = xMax <= myPane.XAxis.Scale.Max && xMax >= myPane.XAxis.Scale.Min; // in bounds of scale

            // An UpperGraph limit refits Y through AutoScaleY(true); otherwise autoY is true only
            // for LowerGraph.
            if(newState.YLimit == ZedGraph.ZoomState.LimitType.UpperGraph) {
                // Возвращаемся в режим "вписывания в границы"
                AutoScaleY( true );
            } else
                autoY = newState.YLimit == ZedGraph.ZoomState.LimitType.LowerGraph;
            is_lock = false;
        }

        /// <summary>
        /// Update X Scale limits
        /// </summary>
        void UpdateTimeLimits(  ) {
            if(container.Empty) return;
            if(myPane.CurveList.Count > 0) {                
                // Fewer than 2 time points leave the previous limits in place.
                if(container.TimeLine.Count < 2) return; // 2 points are necessary
                // Диапазон оси X
                double nr = container.TimeLine.Count - 1;
                // For example, 101 points give nr 100, d 24.75 and MaxLimit 124.75, while 1001
                // points give d 249.75, capped to 125, so MaxLimit is 1125.
                double d = ( nr - 1 ) / 4; // расширяем правую границу на n/4
                if(d > 125) d = 125; // максимальный варьируемый диапазон [x / 4] = 125
                myPane.XAxis.Scale.MinLimit = 1;
                myPane.XAxis.Scale.MaxLimit = nr + d;
                myPane.XAxis.Scale.IsLimitEnabled = true;
                myPane.XAxis.Scale.MaxAuto = false;
                myPane.XAxis.Scale.MinAuto = false;
            }
        }

        /// <summary>
        /// Initialize auto zoom position with custom delta
        /// </summary>
        /// <param name="rdelta"></param>
        /// <returns>is autoscaled (fails if the view is not at the right edge)</returns>
        bool AutoScaleX( double rdelta ) {
            if(container.Empty) return false;
            autoX = true; // устанавливаем режим автоZoom для оси Х

            CurveList cl = myPane.CurveList;
            double xMin, xMax, yMin, yMax;

            // cl[0] requires at least one curve, which AddLines creates.
            cl[0].GetRange( out xMin, out xMax, out yMin, out yMax,
             false, false, myPane );

            // The current visible width, floored at 3 points, is kept so the view keeps its zoom
            // while it shifts.
            double range = myPane.XAxis.Scale.Max - myPane.XAxis.Scale.Min;
            if(range < 3) range = 3;

            // Запоминаем позицию
            double xmax = myPane.XAxis.Scale.Max;

            UpdateTimeLimits(  );
            // Центрирование (к правому краю преместить)
            if(xmax >= container.TimeLine.Count - 1) { // если мы сместились вправо сильнее чем на delta 
                // то возвращаем назад
                xmax = container.TimeLine.Count - 1;
                if(xmax <= 0) xmax = 3;

                // Изменение диапазона
                double delta = rdelta;
                // A negative delta (as passed by AutoScaleToAllGraph, or computed by OnUpdateGraph
                // once data passes Max) means a margin of one sixth of the range.
                if(delta < 0) delta = range / 6;
                double tmp = xmax + delta;
                // Если слишком близко к границе, смещаем принудительно
                if(tmp > myPane.XAxis.Scale.Max)
                    myPane.XAxis.Scale.Max = tmp;
                myPane.XAxis.Scale.Min = myPane.XAxis.Scale.Max - range;
                if(myPane.XAxis.Scale.Min < 1) myPane.XAxis.Scale.Min = 1;
                myPane.XAxis.Scale.IsLimitEnabled = true;
                myPane.XAxis.Scale.MaxAuto = false;
                myPane.XAxis.Scale.MinAuto = false;

                zg1.SynchronizeAllPanes( myPane );
                myPane.AxisChange(  );
                zg1.Refresh(  );

                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the last 500 positions up to MaxLimit. Example: MaxLimit 1125 gives Min 625;
        /// MaxLimit 124.75 gives -375.25, which is clamped to 1.
        /// </summary>
        private void AutoControlScaleX(  ) {
            if(container.Empty) return;
            autoX = true; // устанавливаем режим автоZoom для оси Х

            // Делаем Zoom последних 500 элементов
            UpdateTimeLimits(  );
            myPane.XAxis.Scale.Min = myPane.XAxis.Scale.MaxLimit - 500;
            if(myPane.XAxis.Scale.Min < 1) myPane.XAxis.Scale.Min = 1;
            myPane.XAxis.Scale.Max = myPane.XAxis.Scale.MaxLimit;
            myPane.XAxis.Scale.IsLimitEnabled = true;
            myPane.XAxis.Scale.MaxAuto = true;
            myPane.XAxis.Scale.MinAuto = true;                       
            myPane.AxisChange(  );
        }

        /// <summary>
        /// Auto scale Y axis by the points in the visible X range
        /// </summary>
        private bool AutoScaleY() {
            // Goes through the is_calc_delta path, so autoY may be switched back on.
            if(container.Empty) return false;
            return AutoScaleY( true );
        }

        /// <summary>
        /// Passes the visible index range to the container, takes the min and max of its visible
        /// values and fits Y to them when autoY is set.
        /// </summary>
        private bool AutoScaleY( bool is_calc_delta ) {
            if(container.Empty) return false;

            // Force calc x and y min and mix indexes
            container.OnRescleIndexes( (int)myPane.XAxis.Scale.Min, (int)myPane.XAxis.Scale.Max );
            container.UpdateViewPortion();

            double ymin, ymax;
            container.CalcMinMax( out ymin, out ymax );            

            // Учитываем захватывание точек в обработку
            if(is_calc_delta) {
                // autoY is turned back on when the visible maximum reaches the current scale Max,
                // or the visible minimum is at or below it.
                double d_ourRangeDown = ( myPane.YAxis.Scale.Max - ymax );
                double d_ourRangeUp = ( ymin - myPane.YAxis.Scale.Max );
                if(d_ourRangeDown <= 0 || d_ourRangeUp <= 0) {
                    autoY = true;
                }
            }

            if(autoY) {
                // Аппроксимируем
                double our_range = ymax - ymin;
                // Example: values 100..200 get a margin of 5, giving 95..205. Flat data at 50 gets
                // a fixed margin of 1, giving 49..51, so Min never equals Max.
                if(Math.Abs( our_range - 0 ) < 0.0000001) our_range = 1;
                else {
                    our_range *= 0.05;  // 5% margin increase
                }

                myPane.YAxis.Scale.Min = ymin - our_range;
                myPane.YAxis.Scale.Max = ymax + our_range;
            }

            // Auto is switched off so that AxisChange keeps the values set here.
            myPane.YAxis.Scale.MaxAuto = false;
            myPane.YAxis.Scale.MinAuto = false;

            myPane.AxisChange(  );
            zg1.Refresh(  );
            return true;
        }
        // делаем автомасштаб всего графика
        private void AutoScaleToAllGraph(  ) {
            if(container.Empty) return;
            // Sets layout logic of this control.
            SuspendLayout(  );  
            
            // Show the last 500 elements
            AutoControlScaleX(  );
            // Move X view to the right edge
            AutoScaleX( -1 ); // первый параметр - новый delta.
            // Adding y points - rescale view (under rezised X)
            AutoScaleY(  );

            ResumeLayout(  );
            zg1.Refresh(  );
        }
        
        #endregion

        #region Public dialog interface

        // Интерфейс для обновления графика при изменении параметров анализа



        public void StartRT(IPortfolioManager manager, PerformanceLines _line_styles, string sign) {
            // The sign is set first because curve labels, which also serve as lookup keys, are
            // built from it.
            m_curr_sign = sign;
            myPane.YAxis.Title.Text = "Equity(" + m_curr_sign + ")";
            portfolioAT = manager.ATRT;
            foreach(IPortfolioStrategyAT s in portfolioAT)
                s.Strategies.Changed += new TItemsChanged<IStrategyAT>(StrategiesOnChanged);
            // The container is initialized before AddLines, which reads its lines and styles.
            container.Initialize(manager, _line_styles);
            AddLines( container.AllLines );
            container.UpdateLines(  );
            AutoScaleToAllGraph(  );
            CalcXScleFormat(  );
            // Y zoom-in is limited to a span of 0.03.
            myPane.YAxis.Scale.MinViewRange = 0.03;
            zg1.Refresh(  );

            // The flag forces a full update on the first tick.
            m_strategies_changed = true;
            m_graph_timer.Interval = 500;
            m_graph_timer.Start(  );
        }

        /// <summary>
        /// Adds one curve per line only when the pane has no curves, so repeated calls keep
        /// existing curves; only StopRT clears them.
        /// </summary>
        void AddLines( IDictionary<PerformanceLines.PerformanceValue, PerformanceLineBase> lines) {
            if(myPane.CurveList.Count == 0) {
                foreach(var line in lines) {
                    AddLine(PerformanceLines.PerformanceValue2string(line.Key), container.LineStyle(line.Key), line.Value);
                }
            }
        }

        /// <summary>
        /// The points list is handed straight to ZedGraph, with colour, width, dash style and
        /// visibility taken from the line properties.
        /// </summary>
        void AddLine(String name, LineProperties line_prop, IPointList points) {
            // crate line
            LineItem line = myPane.AddCurve(CurveLabel(name), points, line_prop.Color, SymbolType.None);
            line.Line.IsAntiAlias = true;
            line.Line.IsSmooth = false; // <= cpu demand
            // style
            line.Line.Width = ( float )line_prop.Width;
            line.Line.Style = line_prop.DashStyle;
            line.IsVisible = line_prop.Visible;
            line.Line.IsOptimizedDraw = true;
            line.IsSelectable = false;
        }


        /// <summary>
        /// UpdateLineStyle finds curves by this label, so it must produce the same text as at
        /// creation; changing m_curr_sign while curves exist would break that lookup.
        /// </summary>
        private String CurveLabel(String name)
        {
            return name + "(" + m_curr_sign + ")";
        }

        void UpdateLineStyle(PerformanceLines.PerformanceValue pv) {
            // The curve is found by its label and then cast to LineItem, as AddLine created it.
            CurveItem curve = myPane.CurveList[CurveLabel(PerformanceLines.PerformanceValue2string(pv))];
            LineProperties prop = container.LineStyle(pv);
            curve.Color = prop.Color;
            LineItem line = ( LineItem )curve;
            line.Line.Style = prop.DashStyle;
            line.Line.Width = ( float )prop.Width;
            curve.IsVisible = prop.Visible;
        }

        /// <summary>
        /// Replaces the styles and restyles every curve. If the view starts at MinLimit, X is reset
        /// to the last 500 points before Y is refitted.
        /// </summary>
        public void OnLinesChanged(PerformanceLines lines) {
            container.Style = lines;
            // just update all lines prop (actual call even by changes for smooth/normal)
            foreach (var line in container.AllLines)
                UpdateLineStyle(line.Key);
            // edge case for time scale adjusting to early minimum           
            if(myPane.XAxis.Scale.IsLimitEnabled && myPane.XAxis.Scale.Min == myPane.XAxis.Scale.MinLimit)
                AutoControlScaleX(  );
            AutoScaleY( );
            zg1.Refresh(  );
        }

        public void StopRT(  ) {
            // The timer is stopped first so no tick runs against the container while it is being
            // cleared.
            m_graph_timer.Stop(  );
            if(portfolioAT != null) {
                // A new delegate for the same method and target compares equal, so -= removes the
                // handler that StartRT added.
                foreach(IPortfolioStrategyAT s in portfolioAT)
                    s.Strategies.Changed -= new TItemsChanged<IStrategyAT>(StrategiesOnChanged);
            }
            portfolioAT = null;
            // Clearing the curves lets the next StartRT's AddLines create fresh ones.
            myPane.CurveList.Clear(  );
            container.Clear(  );
        }

        /// <summary>
        /// Set from manager.ATRT in StartRT and enumerated for subscription; null outside a
        /// StartRT/StopRT pair.
        /// </summary>
        IPortfolioAT portfolioAT;
        #endregion
    }
}
