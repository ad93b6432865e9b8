/*
 * Shows live progress of the portfolio's strategies in one grid, for either real-time backtesting
 * or auto-trading, chosen once in the constructor. Setup builds a fixed header row from the mode's
 * column types. Each strategy then gets a spanning caption row plus one data row per strategy row,
 * and each data row is tagged with its strategy and row index. A 50 ms UI timer asks the
 * strategies behind visible rows to refresh, and selecting a data row makes its item current in
 * CurrentStrategyContext. Column widths are stored per mode in the registry, saved on hide and
 * reapplied on resize.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using PMAdapterInterface;
using PMAdapterInterface.environment;
using PMAdapterInterface.portfolio;
using PortfolioCommon.Strings;
using ZendeDor;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Views;
using static SourceGrid.Grid;
using Cell = SourceGrid.Cells.Cell;

namespace PortfolioCommon.dialogs
{
    public partial class RTProgressCtrl : UserControl
    {
        #region init

        /// <summary>
        /// Mode.RT maps to eRTMBT and every other Mode value to eRTMAT, so the constructor never
        /// produces a third mode.
        /// </summary>
        readonly ERTMode m_mode;
        /// <summary>
        /// Strategies in the same order as their blocks in the grid.
        /// </summary>
        readonly List<IStrategyData> m_strategy = new List<IStrategyData>();

        readonly IPortfolioAT m_portfolio_at;
        readonly IPortfolioManager m_portfolio_manager;
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread and may touch the grid directly;
        /// the Disposed handler stops and disposes it.
        /// </summary>
        readonly System.Windows.Forms.Timer m_redraw_timer = new System.Windows.Forms.Timer();

        List<ColWidth> m_col_widths;
        /// <summary>
        /// Set while widths are changed from code, so ColumnsOnColumnWidthChanged does not store
        /// them as the user's choice.
        /// </summary>
        bool lock_ColumnWidthChanged = false;

        public string Caption{get { return Text; }}

        public RTProgressCtrl(PMAdapterInterface.environment.Mode mode,
            IPortfolioManager pm)
        {
            // Must run first because it creates GridControl, which every later step uses.
            // m_portfolio_at is read before InitControlPage because that method adds strategies
            // only when it is not null.
            InitializeComponent();

            m_mode = mode == PMAdapterInterface.environment.Mode.RT ? ERTMode.eRTMBT : ERTMode.eRTMAT;
            m_portfolio_manager = pm;
            m_portfolio_at = m_portfolio_manager.ATRT;

            InitCaption();
            InitControlPage();
            VisibleChanged += OnVisibleChanged;

            m_redraw_timer.Tick += new EventHandler((object sender, EventArgs args) => UpdateGrid());
            m_redraw_timer.Interval = 50;
            m_redraw_timer.Start();
            Disposed += (object sender, EventArgs args) =>
            {
                m_redraw_timer.Stop();
                m_redraw_timer.Dispose();
            };
            GridControl.Selection.SelectionChanged += new RangeRegionChangedEventHandler(
                (object sender, RangeRegionChangedEventArgs args) =>
                {
                    var pos = GridControl.Selection.ActivePosition;
                    if (pos.IsEmpty())
                        return;
                    // Only data rows carry this tag; the column header and strategy caption rows
                    // have none and are ignored.
                    Pair<IStrategyData, int> payload = GridControl.Rows[pos.Row].Tag as Pair<IStrategyData, int>;
                    if (null != payload)
                        PMAdapterInterface.CurrentStrategyContext.Instance.SetCurrent(payload.First.RawItem(payload.Second));

                }
                );
        }

        /// <summary>
        /// Refreshes only rows scrolled into view, so the cost of each tick does not grow with the
        /// total row count. When no scrollable row is visible it returns early, and the finally
        /// block still resumes layout.
        /// </summary>
        void UpdateGrid()
        {
            GridControl.SuspendLayout();
            try
            {

                var first = GridControl.Rows.FirstVisibleScrollableRow;
                if (!first.HasValue)
                    return;
                var last = GridControl.Rows.LastVisibleScrollableRow;
                if (!last.HasValue)
                    return;
                for (int i = first.Value; i <= last.Value; ++i)
                {
                    Pair<IStrategyData, int> payload = GridControl.Rows[i].Tag as Pair<IStrategyData, int>;
                    if (null != payload)
                        payload.First.EnsureUpdated(payload.Second);
                }
            }
            finally
            {
                GridControl.ResumeLayout();
            }
        }

        void InitCaption()
        {
            switch (m_mode)
            {
                case ERTMode.eRTMBT:
                    Text= ResourceStr.RTBackTestCaption;
                    break;
                case ERTMode.eRTMAT:
                    Text= ResourceStr.AutoTradingCpation;
                    break;
                default:
                    throw new Exception("InvalidProgressMode");
            }
        }

        #region setup

        /// <summary>
        /// Set by InitGridHeader, which must run before any strategy is added. Caption rows span
        /// cols columns, and data cells look up their type in col_types.
        /// </summary>
        RTProgress.ePerformanceDataType[] col_types;
        int cols;

        void AddStrategyHeader(IStrategyData str)
        {
            int row = GridControl.Rows.Count;
            GridControl.Rows.Insert(row);
            GridControl[row, 0] = GridControl.CreateStrategyHeader(str.Caption);
            GridControl[row, 0].ColumnSpan = cols;
        }
        /// <summary>
        /// Appends str.Rows rows of str.Cols cells each, so str.Cols must not exceed
        /// col_types.Length; the local cols hides the field. The interval ends one past the last
        /// added row. For example, with the column header and one caption row present, first_row is
        /// 2, three data rows fill rows 2 to 4, and last_row is 5.
        /// </summary>
        void AddSymbolsGrid(IStrategyData str)
        {
            int first_row = GridControl.Rows.Count;

            int rows = str.Rows;
            int cols = str.Cols;

            for (int i = 0; i < rows; ++i)
            {
                int row = GridControl.Rows.Count;
                GridControl.Rows.Insert(row);
                for (int j = 0; j < cols; ++j)
                {
                    Cell cell = GridControl.CreateDataCell(col_types[j], str[i,str.PerformanceData[j]]);
                    GridControl[row, j] = cell;
                }
                GridControl.Rows[row].Tag = new Pair<IStrategyData, int>(str, i);
            }

            int last_row = GridControl.Rows.Count;
            str.SetGridInterval(first_row, last_row);
        }
        void InitStrategyGrid(IStrategyData str)
        {
            AddStrategyHeader(str);
            AddSymbolsGrid(str);
        }
        /// <summary>
        /// The mode picks the wrapper: StrategyData for backtesting, StrategyDataAT for
        /// auto-trading.
        /// </summary>
        void AddStrategyAT(IPortfolioStrategyAT ps, IPortfolioProperties props)
        {
            IStrategyData strgy;
            switch (m_mode)
            {
                case ERTMode.eRTMBT:
                    strgy = new StrategyData(ps, props);
                    break;
                case ERTMode.eRTMAT:
                    strgy = new StrategyDataAT(ps, props);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            AddStrategyImpl(strgy);
        }
        void AddStrategyImpl(IStrategyData str)
        {
            InitStrategyGrid(str);
            m_strategy.Add(str);
        }

        /// <summary>
        /// Adds strategies in the portfolio's enumeration order and draws the closing border once
        /// all blocks exist.
        /// </summary>
        void InitStrategiesAT()
        {
            if (m_portfolio_at == null)
                throw new Exception("m_portfolio_at");
            int cnt = m_portfolio_at.Count;
            for (int i = 0; i < cnt; ++i)
            {
                AddStrategyAT(System.Linq.Enumerable.ElementAt(m_portfolio_at, i), m_portfolio_manager.PortfolioProperties);
            }
            GridControl.DrawLastRowBorder();
        }

        /// <summary>
        /// Row 0 gets one header per column type, and FixedRows = 1 keeps it in place while
        /// scrolling. Saved widths are applied when present; otherwise columns are sized to their
        /// content and those widths are recorded. Both run under the lock, and the resize and
        /// width-change handlers are attached only afterwards.
        /// </summary>
        void InitGridHeader()
        {
            switch (m_mode)
            {
                case ERTMode.eRTMBT:
                    col_types = RTProgress.RT_Types;
                    break;
                case ERTMode.eRTMAT:
                    col_types = RTProgress.AT_Types;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            cols = col_types.Length;
            GridControl.Columns.SetCount(cols);
            GridControl.Rows.Insert(0);
            for (int i = 0; i < cols; i++)
                GridControl[0, i] = GridControl.CreateHeader(col_types[i]);
            GridControl.FixedRows = 1;

            GridRow row = GridControl.Rows[0];
            row.Height = row.Height + 1;

            m_col_widths = LoadColWidths();
            if (m_col_widths != null && m_col_widths.Count > 0)
            {
                DoWithLockColumnWidthChanged(() => GridControl.AutoResizeColumns(m_col_widths), ref lock_ColumnWidthChanged);
            }
            else
            {
                DoWithLockColumnWidthChanged(() =>
                {
                    GridControl.AutoResizeColumns();
                    m_col_widths = GridControl.CalcColsWidths();
                }, ref lock_ColumnWidthChanged);
            }
            UpdateGrid();
            GridControl.Resize += GridControlOnSizeChanged;
            GridControl.Columns.ColumnWidthChanged += ColumnsOnColumnWidthChanged;
        }

        /// <summary>
        /// Static, and takes the flag by ref so the field itself is set; finally clears it even if
        /// the action throws.
        /// </summary>
        public static void DoWithLockColumnWidthChanged(Action _func, ref bool lock_ColumnWidthChanged)
        {
            lock_ColumnWidthChanged = true;
            try
            {
                _func();
            }
            finally
            {
                lock_ColumnWidthChanged = false;
            }
        }

        void ColumnsOnColumnWidthChanged(object sender, ColumnInfoEventArgs e)
        {
            if (!lock_ColumnWidthChanged)
                m_col_widths = GridControl.CalcColsWidths();
        }

        /// <summary>
        /// Hiding saves the current widths; showing reloads the stored ones, which gives null if
        /// none can be read.
        /// </summary>
        void OnVisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
                m_col_widths = LoadColWidths();
            else
                SaveColWidths();
        }

        /// <summary>
        /// Null or empty lists are not written, so stored settings are never replaced by nothing.
        /// </summary>
        void SaveColWidths()
        {
            if (m_col_widths != null && m_col_widths.Count > 0)
                RegistryUtils.SaveParam<ColSettings>(GetColsRegName(), new ColSettings(m_col_widths));
        }

        /// <summary>
        /// Separate registry names keep backtesting and auto-trading widths apart.
        /// </summary>
        string GetColsRegName()
        {
            switch (m_mode)
            {
                case ERTMode.eRTMBT:
                    return "RTColsSettings";
                case ERTMode.eRTMAT:
                    return "ATColsSettings";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Any exception, including the one raised when reading Cols on a null result from
        /// LoadParam, gives null. Callers therefore treat a failed load like having no saved
        /// widths.
        /// </summary>
        List<ColWidth> LoadColWidths()
        {
            try
            {
                return RegistryUtils.LoadParam<ColSettings>(GetColsRegName(), null).Cols;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reapplies the remembered widths after each resize, and the lock keeps the resulting
        /// width changes from replacing them.
        /// </summary>
        void GridControlOnSizeChanged(object sender, EventArgs eventArgs)
        {
            lock_ColumnWidthChanged = true;
            GridControl.AutoResizeColumns(m_col_widths);
            lock_ColumnWidthChanged = false;
        }
        
        /// <summary>
        /// The header must come first because it sets col_types and cols before strategies are
        /// added. Afterwards two messages for the grid's handle go to OnNotifyMessage: code 0x000F
        /// first, then 0x0005 carrying the grid's width and height.
        /// </summary>
        void InitControlPage()
        {
            InitGridHeader();
            InitVisualThemeForMode();
            if (m_portfolio_at != null)
                InitStrategiesAT();
            UpdateGrid();

            Message msg1 = Message.Create(GridControl.Handle, 0x0005, new IntPtr(GridControl.Width), new IntPtr(GridControl.Height));
            Message msg2 = Message.Create(GridControl.Handle, 0x000F, new IntPtr(0), new IntPtr(0));
            OnNotifyMessage(msg2);
            OnNotifyMessage(msg1);
        }
        /// <summary>
        /// Auto-trading caption rows use light green; every other mode keeps the grid's default
        /// header colour.
        /// </summary>
        void InitVisualThemeForMode()
        {
            switch (m_mode)
            {
                case ERTMode.eRTMAT:
                    GridControl.StrategyHeaderView.BackColor = Color.LightGreen;
                    break;
                default:
                    GridControl.StrategyHeaderView.BackColor = GridControls.DefaultHeaderBackColor;
                    break;
            }
        }

        #endregion

        #endregion

    }
}
