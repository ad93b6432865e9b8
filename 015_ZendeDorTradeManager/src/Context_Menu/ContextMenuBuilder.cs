/*
 * Adds trading commands to the top of a grid's context menu for orders or positions. Each added
 * item holds a command id and the trading center's command factory. Whenever the menu opens or the
 * item is clicked, the item builds a fresh aggregate that asks the factory for one command per
 * selected row's underlying native object. The item is enabled when any of those commands is
 * enabled, and a click runs the enabled ones.
 */
namespace ZendeDor.TradeManager.Context_Menu {
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using ATCenterProxy.interop;

    public static class ContextMenuBuilder {
        #region Public Methods

        public static void BuildForOrder(ToolStripDropDown menu, DataGridView grid, ITradingCenter tc) {
            var cmd_factory = tc.TradeManagement.CommandsFactory;
            var items = menu.Items;
            // Every item is inserted at index 0, so the final order is the reverse of the calls.
            // For orders this gives Cancel, Cancel All Orders, Cancel All Orders For This Symbol,
            // Flatten Everything, the separator, and then any items already in the menu.
            items.Insert(0, new ToolStripSeparator());
            items.Insert(0, new ToolStripMenuItemCmd<Order>(ETM_Commands.TradeQuoteCmdFlattenAll, Resource.ContextMenuBuilder_Flatten_Everything, cmd_factory, menu, grid));
            items.Insert(0, new ToolStripMenuItemCmd<Order>(ETM_Commands.TradeQuoteCmdCancelAllOrdersForCurSymbol, Resource.ContextMenuBuilder_BuildForOrder_Cancel_All_Orders_For_This_Symbol, cmd_factory, menu, grid));
            items.Insert(0, new ToolStripMenuItemCmd<Order>(ETM_Commands.TradeQuoteCmdCancelAllOrders, Resource.ContextMenuBuilder_BuildForOrder_Cancel_All_Orders, cmd_factory, menu, grid));
            items.Insert(0, new ToolStripMenuItemCmd<Order>(ETM_Commands.TradeQuoteCmdCancelOrder, Resource.ContextMenuBuilder_BuildForOrder_Cancel, cmd_factory, menu, grid));
        }

        public static void BuildForPosition(ToolStripDropDown menu, DataGridView grid, ITradingCenter tc) {
            var cmd_factory = tc.TradeManagement.CommandsFactory;
            var items = menu.Items;
            items.Insert(0, new ToolStripSeparator());
            items.Insert(0, new ToolStripMenuItemCmd<Position>(ETM_Commands.TradeQuoteCmdFlattenAll, Resource.ContextMenuBuilder_Flatten_Everything, cmd_factory, menu, grid));
            items.Insert(0, new ToolStripMenuItemCmd<Position>(ETM_Commands.TradeQuoteCmdClosePos, Resource.ContextMenuBuilder_BuildForPosition_Close, cmd_factory, menu, grid));
        }

        #endregion

        #region Nested Types

        private class ToolStripMenuItemCmd<T> : ToolStripMenuItem where T : INativeObject {
            #region Fields

            private readonly ITC_CommandsFactory m_cmd_factory;
            private readonly ETM_Commands m_id;
            private readonly DataGridView m_grid;

            #endregion

            #region Constructors and Destructors

            public ToolStripMenuItemCmd(ETM_Commands mId, string cmd_name, ITC_CommandsFactory mCmdFactory, ToolStripDropDown menu, DataGridView mGrid) : base(cmd_name) {
                m_cmd_factory = mCmdFactory;
                m_grid = mGrid;
                m_id = mId;
                // Subscribes to the menu's Opening event so enablement is recomputed from the
                // current selection each time the menu is shown.
                menu.Opening += menu_Opening;
                // The click builds its own aggregate instead of reusing the one from opening, so
                // it acts on the rows selected at click time.
                Click += (sender, args) => {
                    var cmd = Cmd;
                    if (!ReferenceEquals(null, cmd) && cmd.Enabled)
                        cmd.Execute();
                };
            }

            #endregion

            #region Properties

            private AggCmd Cmd {
                get { return new AggCmd(m_grid, m_id, m_cmd_factory); }
            }

            #endregion

            #region Methods

            private void menu_Opening(object sender, CancelEventArgs e) {
                var cmd = Cmd;
                Enabled = cmd != null && cmd.Enabled;
            }

            #endregion
            #region Nested Types

            class AggCmd {
                #region Fields

                private readonly System.Collections.Generic.IEnumerable<CmdBase> m_impl;

                #endregion

                #region Constructors and Destructors

                public AggCmd(DataGridView mGrid, ETM_Commands mId, ITC_CommandsFactory mCmdFactory) {
                    // Each selected row's bound item is cast to T, so a row bound to another type
                    // throws. ToArray fixes the command list, so Enabled and Execute see the same
                    // commands. With no rows selected the list is empty and the item is disabled.
                    m_impl = mGrid.SelectedRows.Cast<DataGridViewRow>().Select(dgv_r => (object)((T)dgv_r.DataBoundItem).Object).Select(item => mCmdFactory.CreateCommand(mId, item)).ToArray();
                }

                #endregion

                #region Properties

                public bool Enabled {
                    // True if at least one command is enabled. For example, with three rows
                    // selected and one enabled command, the item is enabled and Execute runs only
                    // that one.
                    get { return m_impl.Any(command => command.Enabled); }
                }

                #endregion

                #region Public Methods and Operators

                /// <summary>
                /// Runs every enabled command; disabled ones are skipped. An exception stops the remaining
                /// commands.
                /// </summary>
                public void Execute() {
                    foreach (var command in m_impl) {
                        if (command.Enabled)
                            command.Execute();
                    }
                }

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
