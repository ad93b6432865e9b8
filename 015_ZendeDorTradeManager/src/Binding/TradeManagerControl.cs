/*
 * Hosts four tab pages (account, positions, orders and logs) over one TradeManager that it creates
 * in its constructor and disposes with itself. The constructor registers the pages in a fixed
 * order. On the first Load, each registered page is initialized with the manager, and from then on
 * a filter change on any page raises WSPContentChanged unless a flag suppresses it during
 * initialization or a workspace restore. Two string properties save and restore per-page layout or
 * workspace data, plus the selected tab, through the nested PersistDataStg, which matches saved
 * entries to pages by registration position.
 */
namespace ZendeDor.TradeManager.Binding
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using ATCenterProxy.interop;

    public class TradeManagerControl : UserControl
    {
        #region Fields

        private IContainer components;

        private System.Windows.Forms.Timer Timer;

        private TabControl AccountManagerTAB;

        private AccountTab AccountPage;

        private PositionPage PositionPage;

        private OrdersPage OrdersPage;

        private LogsPage LogsPage;

        private readonly TradeManager m_tm;

        /// <summary>
        /// Registration order is the order of saved strings, so reordering or inserting pages
        /// shifts saved data onto the wrong pages.
        /// </summary>
        private readonly List<BasePage> m_pages = new List<BasePage>();

        /// <summary>
        /// Set while pages are initialized or workspace data is restored, so filter events raised
        /// by that work do not reach WSPContentChanged listeners.
        /// </summary>
        private volatile bool m_dont_fire_wsp_changes;

        /// <summary>
        /// Makes the Load handler initialize the pages only once, even if it runs again.
        /// </summary>
        private bool m_control_created;

        #endregion

        #region Constructors and Destructors

        public TradeManagerControl()
        {
            this.InitializeComponent();

            this.registerPage(this.AccountPage);
            this.registerPage(this.PositionPage);
            this.registerPage(this.OrdersPage);
            this.registerPage(this.LogsPage);

            // The pages do not see the manager until the Load handler passes it to Initialize.
            this.m_tm = new TradeManager(false, true);
        }

        #endregion

        #region Public Events

        /// <summary>
        /// fires when the WSP content changed
        /// </summary>
        public EventHandler WSPContentChanged;

        #endregion

        #region Properties

        public string LayoutPersistData
        {
            get
            {
                return PersistDataStg.Save(this, _page => _page.LayoutPersistData);
            }

            set
            {
                // Layout is held until every page has applied its data, then performed once.
                this.SuspendLayout();
                PersistDataStg.Load(
                    value,
                    this,
                    (page, data) => page.LayoutPersistData = data);
                this.ResumeLayout(true);
            }
        }

        public string WspPersistData
        {
            get
            {
                return PersistDataStg.Save(this, _page => _page.WspPersistData);
            }

            set
            {
                // The finally clears the flag even if deserialization or a page setter throws, so
                // later filter changes still raise the event.
                this.m_dont_fire_wsp_changes = true;

                try
                {
                    PersistDataStg.Load(
                        value,
                        this,
                        (page, data) => page.WspPersistData = data);
                }
                finally
                {
                    this.m_dont_fire_wsp_changes = false;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The control owns the manager it created, so it disposes it here.
            if (disposing && !object.ReferenceEquals(null, this.m_tm))
            {
                this.m_tm.Dispose();
            }

            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Timer = new System.Windows.Forms.Timer(this.components);
            this.AccountManagerTAB = new System.Windows.Forms.TabControl();
            this.AccountPage = new AccountTab();
            this.PositionPage = new PositionPage();
            this.OrdersPage = new OrdersPage();
            this.LogsPage = new LogsPage();
            this.AccountManagerTAB.SuspendLayout();
            this.SuspendLayout();
            // 
            // Timer
            // 
            this.Timer.Enabled = true;
            this.Timer.Interval = 1000;
            // 
            // AccountManagerTAB
            // 
            this.AccountManagerTAB.Controls.Add(this.AccountPage);
            this.AccountManagerTAB.Controls.Add(this.PositionPage);
            this.AccountManagerTAB.Controls.Add(this.OrdersPage);
            this.AccountManagerTAB.Controls.Add(this.LogsPage);
            this.AccountManagerTAB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AccountManagerTAB.Location = new System.Drawing.Point(0, 0);
            this.AccountManagerTAB.Name = "AccountManagerTAB";
            this.AccountManagerTAB.SelectedIndex = 0;
            this.AccountManagerTAB.Size = new System.Drawing.Size(953, 379);
            this.AccountManagerTAB.TabIndex = 0;
            // 
            // AccountPage
            // 
            this.AccountPage.Location = new System.Drawing.Point(4, 22);
            this.AccountPage.Name = "AccountPage";
            this.AccountPage.Padding = new System.Windows.Forms.Padding(3);
            this.AccountPage.Size = new System.Drawing.Size(945, 353);
            this.AccountPage.TabIndex = 0;
            this.AccountPage.Text = "Account";
            this.AccountPage.UseVisualStyleBackColor = true;
            // 
            // PositionPage
            // 
            this.PositionPage.Location = new System.Drawing.Point(4, 22);
            this.PositionPage.Name = "PositionPage";
            this.PositionPage.Padding = new System.Windows.Forms.Padding(3);
            this.PositionPage.Size = new System.Drawing.Size(945, 353);
            this.PositionPage.TabIndex = 1;
            this.PositionPage.Text = "Positions";
            this.PositionPage.UseVisualStyleBackColor = true;
            // 
            // OrdersPage
            // 
            this.OrdersPage.Location = new System.Drawing.Point(4, 22);
            this.OrdersPage.Name = "OrdersPage";
            this.OrdersPage.Padding = new System.Windows.Forms.Padding(3);
            this.OrdersPage.Size = new System.Drawing.Size(945, 353);
            this.OrdersPage.TabIndex = 2;
            this.OrdersPage.Text = "Orders";
            this.OrdersPage.UseVisualStyleBackColor = true;
            // 
            // LogsPage
            // 
            this.LogsPage.Location = new System.Drawing.Point(4, 22);
            this.LogsPage.Name = "LogsPage";
            this.LogsPage.Padding = new System.Windows.Forms.Padding(3);
            this.LogsPage.Size = new System.Drawing.Size(945, 353);
            this.LogsPage.TabIndex = 3;
            this.LogsPage.Text = "Logs";
            this.LogsPage.UseVisualStyleBackColor = true;
            // 
            // TradeManagerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.AccountManagerTAB);
            this.Name = "TradeManagerControl";
            this.Size = new System.Drawing.Size(953, 379);
            this.Load += new System.EventHandler(this.AccountsManagerControl_Load);
            this.AccountManagerTAB.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="page">
        /// The page.
        /// </param>
        private void registerPage(BasePage page)
        {
            this.m_pages.Add(page);
            page.EFilterValueChanged +=
                delegate
                    {
                        // Listeners are told only about user-driven filter changes, not ones
                        // caused by loading or restoring.
                        if ((this.WSPContentChanged != null) && !this.m_dont_fire_wsp_changes)
                        {
                            this.WSPContentChanged(this, EventArgs.Empty);
                        }
                    };
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void AccountsManagerControl_Load(object sender, EventArgs e)
        {
            if (this.m_control_created)
            {
                return;
            }

            this.m_control_created = true;

            // Suppress change notifications while each page loads its filters during Initialize.
            this.m_dont_fire_wsp_changes = true;
            foreach (BasePage page in this.m_pages)
            {
                page.Initialize(this.m_tm);
            }

            this.m_dont_fire_wsp_changes = false;
            this.Dock = DockStyle.Fill;
        }

        #endregion
        /// <summary>
        /// Serializable snapshot of one string per registered page, in registration order, plus the
        /// selected tab index.
        /// </summary>
        [Serializable]
        public sealed class PersistDataStg
        {
            private readonly List<string> m_pages = new List<string>();

            private int m_active_tab;
            #region Delegates

            public delegate string TGetter(BasePage _page);

            public delegate void TSetter(BasePage _page, string _data);

            #endregion
            #region Methods

            public static string Save(TradeManagerControl _src, TGetter _getter)
            {
                var stg = new PersistDataStg();
                stg.save(_src, _getter);
                return SerializeUtils.Save(stg);
            }

            public static void Load(string _data, TradeManagerControl _src, TSetter _setter)
            {
                // The cast throws InvalidCastException if the data deserializes to any other type.
                var stg = (PersistDataStg)SerializeUtils.Load(_data);
                stg.load(_src, _setter);
            }

            private void save(TradeManagerControl _src, TGetter getter)
            {
                this.m_pages.Clear();

                foreach (BasePage page in _src.m_pages)
                {
                    this.m_pages.Add(getter(page));
                }

                // The tab index is saved after the page strings and restored after them in load.
                this.m_active_tab = _src.AccountManagerTAB.SelectedIndex;
            }

            private void load(TradeManagerControl _src, TSetter setter)
            {
                // Only the shorter of the two lists is applied: with three saved strings and four
                // pages, the fourth page keeps its current data, and surplus saved strings are
                // ignored.
                int stop = Math.Min(this.m_pages.Count, _src.m_pages.Count);
                for (int i = 0; i < stop; ++i)
                {
                    setter(_src.m_pages[i], this.m_pages[i]);
                }

                _src.AccountManagerTAB.SelectedIndex = this.m_active_tab;
            }

            #endregion
        }
    }
}
