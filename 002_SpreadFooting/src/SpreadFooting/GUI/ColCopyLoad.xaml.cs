/*
 * Copies an existing column load into a new load under an ID and description the user enters. On
 * load, the window suggests an ID and shows the source load's description. The OK handler copies
 * every load component from the source entry at EditLoadID and checks that the new ID is not
 * already in use. It then adds the new load both to the document's load dictionary and to the
 * load-manager data table, so both collections stay in step. EditLoadID must be set before the
 * window is shown, because the Loaded and OK handlers both index with it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Footing;
using SpreadFooting.SFD;
using SpreadFooting.MessageWindows;
namespace SpreadFooting.GUI
{
	/// <summary>
	/// Interaction logic for ColCopyLoad.xaml
	/// </summary>
	public partial class ColCopyLoad : Window
	{
        /// <summary>
        /// Key of the source load in m_SFDocumnet.m_LoadsArray; the caller sets it before showing
        /// the window.
        /// </summary>
        public int EditLoadID;
        public int selectedIndex;
		private SFDocument		m_SFDocumnet;
		public ColumnLoadsStruct m_CLoadStruct;
		public ColCopyLoad()
		{
			this.InitializeComponent();
			m_SFDocumnet = SFDocument.Instance;
			m_CLoadStruct = new ColumnLoadsStruct();
		}

		private void btnCol_NewLdOK_Click(object sender, RoutedEventArgs e)
		{
			// An empty ID box returns without a message and leaves the window open.
			if ( txtCol_NewLdID.Text.Length != 0)
			{
				if ( !Int32.TryParse( txtCol_NewLdID.Text, out m_CLoadStruct.LoadId))
				{
					ErrorMessage msg = new ErrorMessage("Load ID must be a whole number, please enter another ID.");
					msg.Owner = Application.Current.MainWindow;	
					msg.Title = "Error";
					msg.ShowDialog();
					return;
				}
			}
			else
				return;

			// Only the ID and description come from the text boxes; every numeric component is
			// copied unchanged from the source load.
			m_CLoadStruct.LoadDescription = txtCol_NewLdDesc.Text;
			m_CLoadStruct.VertLd = m_SFDocumnet.m_LoadsArray[EditLoadID].VertLd;
			m_CLoadStruct.VertLive = m_SFDocumnet.m_LoadsArray[EditLoadID].VertLive;
			m_CLoadStruct.VertWind = m_SFDocumnet.m_LoadsArray[EditLoadID].VertWind;
			m_CLoadStruct.XDead = m_SFDocumnet.m_LoadsArray[EditLoadID].XDead;
			m_CLoadStruct.XLive = m_SFDocumnet.m_LoadsArray[EditLoadID].XLive;
			m_CLoadStruct.XWind = m_SFDocumnet.m_LoadsArray[EditLoadID].XWind;
			m_CLoadStruct.ZDead = m_SFDocumnet.m_LoadsArray[EditLoadID].ZDead;
			m_CLoadStruct.ZLive = m_SFDocumnet.m_LoadsArray[EditLoadID].ZLive;
			m_CLoadStruct.ZWind = m_SFDocumnet.m_LoadsArray[EditLoadID].ZWind;
			m_CLoadStruct.VertRoof = m_SFDocumnet.m_LoadsArray[EditLoadID].VertRoof;
			m_CLoadStruct.XRoof = m_SFDocumnet.m_LoadsArray[EditLoadID].XRoof;
			m_CLoadStruct.ZRoof = m_SFDocumnet.m_LoadsArray[EditLoadID].ZRoof;
			m_CLoadStruct.VertSeismic = m_SFDocumnet.m_LoadsArray[EditLoadID].VertSeismic;
			m_CLoadStruct.XSeismic = m_SFDocumnet.m_LoadsArray[EditLoadID].XSeismic;
			m_CLoadStruct.ZSeismic = m_SFDocumnet.m_LoadsArray[EditLoadID].ZSeismic;
			m_CLoadStruct.XHoriz = m_SFDocumnet.m_LoadsArray[EditLoadID].XHoriz;
			m_CLoadStruct.ZHoriz = m_SFDocumnet.m_LoadsArray[EditLoadID].ZHoriz;

			// When the ID is a duplicate, the window stays open so the user can type another ID
			// and press OK again.
			if ( m_SFDocumnet.m_LoadsArray.ContainsKey(m_CLoadStruct.LoadId))
			{
				ErrorMessage msg = new ErrorMessage("Load ID must be unique, please enter another ID.");
				msg.Owner = Application.Current.MainWindow;	
				msg.Title = "Error";
				msg.ShowDialog();
			}
			else
			{
				// The load is added to the dictionary and to DTableLdMgr in the same branch, so a
				// rejected ID leaves both untouched.
				m_SFDocumnet.m_LoadsArray.Add( m_CLoadStruct.LoadId, m_CLoadStruct);
				
                System.Data.DataRow Row = m_SFDocumnet.DTableLdMgr.NewRow();

				Row["ID"] = m_CLoadStruct.LoadId;

				// An empty description leaves the LoadManager cell unset rather than storing an
				// empty string.
				if ( m_CLoadStruct.LoadDescription.Length != 0)
					Row["LoadManager"] = m_CLoadStruct.LoadDescription;

				m_SFDocumnet.DTableLdMgr.Rows.Add(Row);
				
				Close();
			}
			
		}

		private void btnCol_NewLdCancel_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void Window_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				string enteredValue;
				enteredValue = e.Key.ToString();
				// Key.ToString() gives the enum member name, so this matches only the Escape key.
				if ( enteredValue == "Escape")
				{
					Close();
				}
			}
			catch( Exception )
			{
				// Do Nothing
			}

		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// The suggested ID is the current load count plus one, so three loads give "4". It is
			// not checked against existing keys until OK is pressed.
			txtCol_NewLdID.Text = Convert.ToString( m_SFDocumnet.m_LoadsArray.Count + 1);
			txtCol_NewLdDesc.Text = Convert.ToString( m_SFDocumnet.m_LoadsArray[ EditLoadID].LoadDescription);
		}

		private void txtCol_NewLdID_GotFocus(object sender, RoutedEventArgs e)
		{
			// Selecting the whole text on focus lets typing replace the suggested value instead of
			// adding to it.
			txtCol_NewLdID.SelectionStart = 0;
			txtCol_NewLdID.SelectionLength = txtCol_NewLdID.Text.Length;
		}

		private void txtCol_NewLdDesc_GotFocus(object sender, RoutedEventArgs e)
		{
			txtCol_NewLdDesc.SelectionStart = 0;
			txtCol_NewLdDesc.SelectionLength = txtCol_NewLdDesc.Text.Length;
		}
	}
}
