/*
 * Binds a data-aware check box and a grid to an ADO table on a temporary copy of Database.mdb and
 * drives them with WinForms events raised by reflection. Each call to Alarms opens the table
 * through a new connection, so a second call reads back what reached the file.
 */
using Borland.Delphi;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Borland.Vcl;
using Borland.Vcl.Units;
using Xunit;

namespace MultiZoneClockDotNet.Tests
{
	/// <summary>The data-aware controls of the first commit on a copy of the shipped Database.mdb.</summary>
	public class DataControlTests : IDisposable
	{
		readonly string Dir = Path.Combine(Path.GetTempPath(), "mzc-dbctl-" + Guid.NewGuid().ToString("N"));
		readonly TForm Form = new TForm(null, 0, TCustomForm.CreateNewOption.fsNormal);

		public DataControlTests()
		{
			Directory.CreateDirectory(Dir);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database.mdb"), Path.Combine(Dir, "Database.mdb"));
		}

		public void Dispose() { Form.Free(); Directory.Delete(Dir, true); }

		/// <summary>The Alarms table with three rows: Monday set on the first and the third.</summary>
		TADOTable Alarms()
		{
			TADOConnection C = new TADOConnection(null);
			C.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + Dir + "\\Database.mdb\";Persist Security Info=False";
			TADOTable T = new TADOTable(null);
			T.Connection = C;
			T.TableName = "Alarms";
			T.Open();
			// Seeds three rows only when the copied table is empty; Lunch is the one without
			// Monday.
			if (T.RecordCount == 0)
				foreach (string Name in new[] { "Wake up", "Lunch", "Meeting" })
				{
					T.Append();
					T.FieldByName("dbName").AsString = Name;
					T.FieldByName("dbMonday").AsBoolean = Name != "Lunch";
					T.Post();
				}
			T.First();
			return T;
		}

		static void Native(Control C, string Handler, EventArgs E)
		{
			// Finds the control's protected handler by name and the exact type of the argument,
			// then invokes it as a native event would.
			typeof(Control).GetMethod(Handler, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { E.GetType() }, null).Invoke(C, new object[] { E });
		}

		[Fact]
		public void ACheckBoxClickWritesItsFieldThroughTheDataLinkIntoTheFile()
		{
			TADOTable T = Alarms();
			// The second row, Lunch, so the box starts unchecked.
			T.Next();
			TDataSource S = new TDataSource(null);
			S.DataSet = T;
			TDBCheckBox Box = new TDBCheckBox(Form);
			Box.Parent = Form;
			Box.DataSource = S;
			Box.DataField = "dbMonday";
			Assert.False(Box.get_Checked());

			// The click ticks the box and, through the data link, puts the table into edit state;
			// Post then writes the row.
			Native(Box.NativeControl, "OnClick", EventArgs.Empty);
			Assert.True(Box.get_Checked());
			Assert.Equal(TDataSetState.dsEdit, T.State);
			T.Post();

			// A new connection, so the value is read back from the file.
			TADOTable Again = Alarms();
			Assert.True(Again.Locate("dbName", "Lunch", default(TLocateOptions)));
			Assert.True(Again.FieldByName("dbMonday").AsBoolean);
		}

		[Fact]
		public void TheGridShowsARowPerRecordAndAClickOnARowMovesTheDataSet()
		{
			TADOTable T = Alarms();
			TDataSource S = new TDataSource(null);
			S.DataSet = T;
			Form.SetBounds(0, 0, 400, 300);
			TDBGrid Grid = new TDBGrid(Form);
			Grid.Parent = Form;
			Grid.SetBounds(0, 0, 380, 250);
			Grid.DataSource = S;
			Form.Show();
			Forms.Application.ProcessMessages();
			// One title row plus one row per record.
			Assert.Equal(1 + 3, Grid.RowCount);
			Assert.Equal("dbName", Grid.get_Columns()[1].Title.Caption);

			// Column 2, row 3: the third record, since row 0 holds the titles.
			TRect Third = Grid.CellRect(2, 3);
			Native(Grid.NativeControl, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, Third.Left + 2, Third.Top + 2, 0));
			Assert.Equal(3, T.RecNo);
			Assert.Equal("Meeting", T.FieldByName("dbName").AsString);
		}
	}
}
