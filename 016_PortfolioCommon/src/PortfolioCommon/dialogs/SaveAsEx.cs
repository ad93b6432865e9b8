/*
 * Wraps a SaveFileDialog that can append a default extension to the chosen name when one filter
 * index is selected. It replaces the dialog's own overwrite prompt with a Yes/No question asked
 * from the FileOk handler. Each constructor calls construct first, because every member works on
 * the dialog it creates. The parameterless form turns appending off, and the string-only form ties
 * it to filter index 1.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using ProductPathInfo;

namespace PortfolioCommon.dialogs
{
	public class SaveAsEx
	{
		SaveFileDialog m_save_file_dialog = null;
		String m_def_extension = null;
		/// <summary>
		/// One-based filter index that enables appending; -1 matches no real index.
		/// </summary>
		readonly int m_def_filter_index = -1;

		void construct()
		{
			m_save_file_dialog = new SaveFileDialog();
			m_save_file_dialog.AddExtension = true;
			m_save_file_dialog.SupportMultiDottedExtensions = true;
			// Turned off because OnFileDlgOK asks about existing files itself; leaving it on would
			// ask twice.
			m_save_file_dialog.OverwritePrompt = false;
			m_save_file_dialog.FileOk += new System.ComponentModel.CancelEventHandler(OnFileDlgOK);
		}

		/// <summary>
		/// As soon as we need to check filter index value, strictly select specific
		/// value(s) and then auto append extension. Set one based index starting from 1
		/// </summary>
		/// <param name="_filter_index_for_check">one based filter index starting from 1</param>
		/// <param name="auto_append_extension"></param>
		public SaveAsEx(string auto_append_extension)
		{
			construct();
			m_def_filter_index = 1;
			m_def_extension = auto_append_extension;
		}
		public SaveAsEx(int _filter_index_for_check, string auto_append_extension)
		{
			construct();
			m_def_filter_index = _filter_index_for_check;
			m_def_extension = auto_append_extension;
		}

		/// <summary>
		/// Default behaviour
		/// </summary>
		public SaveAsEx()
		{
			construct();
			m_def_filter_index = -1;
			m_def_extension = null;
		}


		public DialogResult ShowDialog()
		{
			return m_save_file_dialog.ShowDialog();
		}
		public string Filter { get { return m_save_file_dialog.Filter; } set { m_save_file_dialog.Filter = value; } }
		/// <summary>
		/// Reading the name runs AutoAddExtension, so callers get the name with the extension
		/// already appended.
		/// </summary>
		public string FileName { get { return AutoAddExtension( m_save_file_dialog.FileName ); } set { m_save_file_dialog.FileName = value; } }
		public int FilterIndex { get { return m_save_file_dialog.FilterIndex; } set { m_save_file_dialog.FilterIndex = value; } }
		public string AutoAppendExtension { get { return m_def_extension; } set { m_def_extension = value; } }

		private string AutoAddExtension(string FileName)
		{
			// check that auto appending of extension is enabled
			if (m_def_extension != null)
			{
				if (m_def_filter_index == m_save_file_dialog.FilterIndex)
				{
					// The comparison is case-sensitive; with ".txt", "report" becomes "report.txt"
					// and "a.csv" becomes "a.csv.txt".
					if (Path.GetExtension(FileName) != m_def_extension)
						return FileName + m_def_extension;
				}
			}
			return FileName;
		}

		private void OnFileDlgOK(object sender, CancelEventArgs e)
		{
			// Uses the property so the existence check sees the name as it will be returned,
			// extension included.
			string file_name = this.FileName;
			if (File.Exists(file_name))
			{
				string MsgText = "File " + file_name + " already exists.\n" + "Do replace it?";
				// Cancelling FileOk keeps the dialog open so the user can choose another name.
				if (DialogResult.No == ProductPathInfo.ProductPathInfo.MessageBox(MsgText,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Warning))
					e.Cancel = true;
			}
		}
	}
}
