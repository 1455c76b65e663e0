/*
 * Keeps the grid's in-memory StopList table in step with the StopList table of the OLE DB database
 * at Ow.Provider, and stores the answer-page line count through Ow.dbValue. Ow must be set before
 * Init, which reloads the table and reads the count while init is true, so grid edit events write
 * nothing back. When a cell edit ends, updateStopList renames the row whose name was recorded when
 * the edit began, or inserts the new name if that row is not found. Deletes, imports from the text
 * file at Ow.namestopList and exports to that file all work through the same table.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace textgenerator
{
	public partial class cFrmOption : System.Windows.Forms.Form
	{
		public cFrmTextgenerator Ow;
		/// <summary>
		/// Name the edited cell held when editing began. Empty means there was none, so
		/// updateStopList looks up the new name itself; it is reset to empty after each update.
		/// </summary>
		string oldNameStopList;
		string Error;
		/// <summary>
		/// True while the table is filled by code, so CellEndEdit writes nothing to the database.
		/// </summary>
		bool init;

		public cFrmOption()
		{
			Ow = null;
			Error = "";
			init = true;
			oldNameStopList = "";
			InitializeComponent();
			// Mono drops a DataMember set before the DataSet holds its table, so it is set again.
			srcStopList.DataMember = "StopList";
			init = false;
		}
		
		public void Init()
		{
			init = true;
			this.selectStopList();
			nCountAnsPage.Value = Convert.ToDecimal(Ow.dbValue("CountRowsOFPage"));
			init = false;
		}
		
		void selectStopList()
		{
			OleDbConnection conn = new OleDbConnection(Ow.Provider);
			try
			{
				conn.Open();
			}
			finally
			{
				
				OleDbCommand cmd = new System.Data.OleDb.OleDbCommand("SELECT Name FROM StopList");
				cmd.CommandType = System.Data.CommandType.Text;
				cmd.Connection = conn;
				System.Data.OleDb.OleDbDataAdapter da = new System.Data.OleDb.OleDbDataAdapter(cmd);
				DataSet ds = new System.Data.DataSet();
				try
				{
					da.Fill(ds);
					// Clearing first makes a reload replace the rows instead of appending to them.
					// The table's unique constraint on Name rejects a repeated name as rows are
					// added.
					StopList.Rows.Clear();
					foreach (DataRow s in ds.Tables[0].Select())
					{
						DataRow r = StopList.NewRow();
						r["Name"] = s["Name"].ToString();
						StopList.Rows.Add(r);
					}
				}
				finally
				{
					conn.Close();
				}
			}
		}
		
		void cFrmOption_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (Ow != null)
			{
				Ow.op = null;
			}
		}
		
		void updateStopList(string newNameStopList)
		{
			if (oldNameStopList == "")
			{
				oldNameStopList = newNameStopList;
			}
			OleDbConnection conn = new OleDbConnection(Ow.Provider);
			try
			{
				conn.Open();
			}
			finally
			{
				OleDbCommand cmd = new OleDbCommand("SELECT Name FROM StopList WHERE (`Name` = ?)", conn);
				cmd.CommandType = System.Data.CommandType.Text;
				cmd.Parameters.Add("Name", OleDbType.WChar);
				cmd.Parameters[0].Value = oldNameStopList;
				string Name = "";
				try
				{
					// No matching row gives null, which converts to an empty string. An empty
					// Name, which a failed query also leaves, leads to an insert. Example: editing
					// "foo" to "bar" finds "foo" and updates it; a new row starts empty, so "bar"
					// is looked up, not found and inserted.
					Name = Convert.ToString(cmd.ExecuteScalar());
				}
				catch (Exception ex)
				{
					Error = ex.Message;
				}
				finally
				{
					if (Name == "")
					{
						cmd.CommandText = "INSERT INTO `StopList` (`Name`) VALUES (?)";
						cmd.Parameters[0].Value = newNameStopList;
						try
						{
							cmd.ExecuteNonQuery();
						}
						catch (Exception ex)
						{
							Error = ex.Message;
						}
					}
					else
					{
						cmd.CommandText = "UPDATE `StopList` SET `Name` = ? WHERE (`Name` = ?)";
						cmd.Parameters[0].Value = newNameStopList;
						// OLE DB parameters bind by position: the first ? gets the new name, the
						// second the old one.
						cmd.Parameters.Add("Name", OleDbType.WChar);
						cmd.Parameters[1].Value = oldNameStopList;
						try
						{
							cmd.ExecuteNonQuery();
						}
						catch (Exception ex)
						{
							Error = ex.Message;
						}
					}
				}
				oldNameStopList = "";
				conn.Close();
			}
		}
		void dgStopList_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			oldNameStopList = Convert.ToString(((DataGridView)sender).Rows[e.RowIndex].Cells[0].Value);
		}
		void dgStopList_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (init)
			{
				return;
			}
			// A cell left empty writes nothing.
			if (((DataGridView)sender).Rows[e.RowIndex].Cells[0].Value == null)
			{
				return;
			}
			this.updateStopList(((DataGridView)sender).Rows[e.RowIndex].Cells[0].Value.ToString());
		}
		void dgStopList_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
		{
			OleDbConnection conn = new OleDbConnection(Ow.Provider);
			try
			{
				conn.Open();
			}
			finally
			{
				OleDbCommand cmd = new OleDbCommand("DELETE FROM `StopList` WHERE (`Name` = ?)", conn);
				cmd.CommandType = System.Data.CommandType.Text;
				cmd.Parameters.Add("Name", OleDbType.WChar);
				cmd.Parameters[0].Value = e.Row.Cells[0].Value.ToString();
				cmd.Connection = conn;
				try
				{
					cmd.ExecuteNonQuery();
				}
				catch(Exception ex)
				{
					Error = ex.Message;
					// The row stays in the grid, as it stays in the database.
					e.Cancel = true;
				}
				conn.Close();
			}
		}
		
		
		void tbImport_Click(object sender, EventArgs e)
		{
			if (!File.Exists(Ow.namestopList))
			{
				return;
			}
			StreamReader sr = new StreamReader(Ow.namestopList);
			try
			{
				while (!sr.EndOfStream)
				{
					string name = sr.ReadLine().Trim();
					if (name != "")
					{
						// Quotes are doubled to keep the name a valid literal in the filter
						// expression. Names already in the table are skipped.
						DataRow[] rows = StopList.Select("Name = '"+ name.Replace("'", "''") +"'");
						if (rows.Length == 0)
						{
							DataRow r = StopList.NewRow();
							r["Name"] = name;
							StopList.Rows.Add(r);
							updateStopList(name);
						}
					}
				}
			}
			finally
			{
				sr.Close();
			}
		}
		void tbExport_Click(object sender, EventArgs e)
		{
			// Overwrites the file with all current names, one per line.
			StreamWriter sw = new StreamWriter(Ow.namestopList);
			DataRow[] rows = StopList.Select();
			foreach(DataRow r in rows)
			{
				sw.WriteLine(r["Name"].ToString());
			}
			sw.Close();
		}
		
		void nCountAnsPage_ValueChanged(object sender, EventArgs e)
		{
			// Stored as a string; Init reads it back with Convert.ToDecimal.
			Ow.dbValue("CountRowsOFPage", nCountAnsPage.Value.ToString());
		}
	}
}
