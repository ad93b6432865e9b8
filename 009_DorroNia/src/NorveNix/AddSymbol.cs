/*
 * A dialog that searches the terminal's symbols by exchange and category and lists them. Adding
 * the selected rows puts them in the host's symbol list for one data feed. The search fills the
 * symbol dictionary it is given, which is shared with its owner, so the list always shows
 * everything that dictionary holds, including results of earlier searches.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DorroNia;
using MiroNo;

namespace NorveNix
{
    /// <summary>
    /// Finds symbols at the terminal by exchange and category, into the engine's symbol cache, and
    /// adds the chosen ones to the host's symbol list.
    /// </summary>
    public class AddSymbol : Form
    {
        /// <summary>
        /// Receives each added symbol, tagged with m_datafeed.
        /// </summary>
        readonly IqmAddingSymbol m_portfolio;
        readonly int m_datafeed;
        readonly ConcurrentDictionary<string, LannoViaSymbol> m_cache;
        readonly ComboBox Exchange = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        readonly ComboBox Category = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        readonly Button Search = new Button { Text = "Search" };
        readonly ListView Symbols = new ListView { View = View.Details, FullRowSelect = true };
        readonly Label Message = new Label { AutoSize = true };
        readonly Button Add = new Button { Text = "Add" };
        readonly Button Close = new Button { Text = "Close", DialogResult = DialogResult.Cancel };

        public AddSymbol(IqmAddingSymbol portfolio, int datafeed, ConcurrentDictionary<string, LannoViaSymbol> symbol_cache)
        {
            m_portfolio = portfolio;
            m_datafeed = datafeed;
            m_cache = symbol_cache;
            Text = "Add symbols";
            ClientSize = new Size(420, 330);
            Exchange.SetBounds(10, 10, 170, 21);
            Category.SetBounds(190, 10, 140, 21);
            Search.SetBounds(340, 9, 70, 23);
            Symbols.SetBounds(10, 40, 400, 220);
            Message.Location = new Point(10, 268);
            Add.SetBounds(255, 295, 75, 23);
            Close.SetBounds(335, 295, 75, 23);
            Symbols.Columns.Add("Symbol", 90);
            Symbols.Columns.Add("Exchange", 70);
            Symbols.Columns.Add("Description", 230);
            // The exchange list is the keys of IWUtils' exchange list plus "FOREX", sorted
            // alphabetically.
            Exchange.Items.AddRange(IWUtils.GetExchangeList().Keys.Concat(new[] { "FOREX" }).OrderBy(k => k).ToArray());
            Category.Items.AddRange(IWUtils.GetCategoryList().Keys.OrderBy(k => k).ToArray());
            Controls.AddRange(new Control[] { Exchange, Category, Search, Symbols, Message, Add, Close });
            // Escape, or the Close button with its Cancel result, closes the dialog.
            CancelButton = Close;
            Search.Click += (s, e) => DoSearch();
            Add.Click += (s, e) => DoAdd();
            // Shows whatever the shared cache already holds before any search.
            ShowCache();
        }

        void DoSearch()
        {
            string message;
            // An unselected exchange or category is passed as an empty string rather than null.
            // The results are added to m_cache, and the returned message is shown below the list.
            new IWCommands().FillDictionaryWithSearchResults("", (string)Category.SelectedItem ?? "", (string)Exchange.SelectedItem ?? "", m_cache, out message);
            Message.Text = message;
            ShowCache();
        }

        /// <summary>
        /// Rebuilds the whole list sorted by symbol, so earlier selections are lost. Each row keeps
        /// its symbol object in Tag for DoAdd.
        /// </summary>
        void ShowCache()
        {
            Symbols.Items.Clear();
            foreach (var symbol in m_cache.Values.OrderBy(s => s.symbol))
                Symbols.Items.Add(new ListViewItem(new[] { symbol.symbol, symbol.exchange, symbol.description }) { Tag = symbol });
        }

        /// <summary>
        /// Category and exchange are converted through IWUtils before the call. The dialog stays
        /// open, so Add can be pressed again with another selection.
        /// </summary>
        void DoAdd()
        {
            foreach (ListViewItem item in Symbols.SelectedItems)
            {
                var symbol = (LannoViaSymbol)item.Tag;
                m_portfolio.AddSymbol(m_datafeed, symbol.symbol, symbol.description, (int)IWUtils.GetTsCategory(symbol.category), IWUtils.GetTsExchange(symbol.exchange));
            }
        }
    }
}
