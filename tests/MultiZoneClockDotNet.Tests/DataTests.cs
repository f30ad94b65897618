/*
 * Checks the dataset behaviour the program relies on, inserting, posting, cancelling, locating and
 * deleting, on an ADO table over a temporary copy of Database.mdb. Fields are made by hand and
 * bound to the table before it opens, and a second connection reads the file wherever a change
 * must be shown to be stored.
 */
using System;
using System.IO;
using Borland.Vcl;
using Xunit;

namespace MultiZoneClockDotNet.Tests
{
	/// <summary>The data rules the jobs rest on, on a copy of the shipped Database.mdb.</summary>
	public class DataTests : IDisposable
	{
		readonly string Dir = Path.Combine(Path.GetTempPath(), "mzc-data-" + Guid.NewGuid().ToString("N"));

		public DataTests()
		{
			Directory.CreateDirectory(Dir);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database.mdb"), Path.Combine(Dir, "Database.mdb"));
		}

		public void Dispose() { Directory.Delete(Dir, true); }

		/// <summary>A connection as TConfigModule.DataModuleCreate makes it.</summary>
		TADOConnection Connect()
		{
			TADOConnection C = new TADOConnection(null);
			C.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + Dir + "\\Database.mdb\";Persist Security Info=False";
			C.Connected = true;
			return C;
		}

		static TADOTable Table(TADOConnection C, string Name)
		{
			TADOTable T = new TADOTable(null);
			T.Connection = C;
			T.TableName = Name;
			return T;
		}

		static T Field<T>(TDataSet D, string Name) where T : TField
		{
			// Each field is built through its owner constructor with null, then named and bound to
			// the dataset before the table opens.
			T F = (T)Activator.CreateInstance(typeof(T), new object[] { null });
			F.FieldName = Name;
			F.DataSet = D;
			return F;
		}

		[Fact]
		public void PostedRowsAreInTheFileWithIncreasingIds()
		{
			TADOTable Clocks = Table(Connect(), "Clocks");
			TAutoIncField ID = Field<TAutoIncField>(Clocks, "ID");
			TWideStringField Name = Field<TWideStringField>(Clocks, "DisplayName");
			Clocks.Active = true;
			int[] Ids = new int[2];
			for (int I = 0; I < 2; I++)
			{
				Clocks.Insert();
				Name.Value = "Clock " + I;
				Clocks.Post();
				// Read after Post, once the new row's autoincrement value is known.
				Ids[I] = ID.Value;
			}
			Assert.Equal(Ids[0] + 1, Ids[1]);

			TADOTable Again = Table(Connect(), "Clocks");
			Again.Open();
			// The shipped table holds no clocks, so only the two posted rows are there.
			Assert.Equal(2, Again.RecordCount);
			Assert.True(Again.Locate("ID", VariantHelper.op_Implicit(Ids[1]), default(TLocateOptions)));
			Assert.Equal("Clock 1", Again.FieldByName("DisplayName").AsString);
		}

		[Fact]
		public void CancelDiscardsAnEditAndAnInsert()
		{
			TADOTable Config = Table(Connect(), "Config");
			TIntegerField Alpha = Field<TIntegerField>(Config, "AlphaValue");
			Config.Active = true;
			Config.Edit();
			Alpha.Value = 10;
			Config.Cancel();
			// 255 is the stored value, back after Cancel.
			Assert.Equal(255, Alpha.Value);
			Config.Insert();
			Config.Cancel();
			// The cancelled insert left the single Config row alone.
			Assert.Equal(1, Config.RecordCount);
			Assert.Equal(TDataSetState.dsBrowse, Config.State);
		}

		[Fact]
		public void LocateFindsByIdOrStaysAndDeleteRemovesTheRowFromTheFile()
		{
			TADOTable Clocks = Table(Connect(), "Clocks");
			TAutoIncField ID = Field<TAutoIncField>(Clocks, "ID");
			Clocks.Active = true;
			Clocks.Insert();
			Clocks.Post();
			int First = ID.Value;
			Clocks.Append();
			Clocks.Post();

			// A missing ID returns false and leaves the cursor on the last appended row, First +
			// 1.
			Assert.False(Clocks.Locate("ID", VariantHelper.op_Implicit(First + 100), default(TLocateOptions)));
			Assert.Equal(First + 1, ID.Value);
			Assert.True(Clocks.Locate("ID", VariantHelper.op_Implicit(First), default(TLocateOptions)));
			// Deletes the row Locate moved to, the first one posted.
			Clocks.Delete();

			TADOTable Again = Table(Connect(), "Clocks");
			Again.Open();
			Assert.Equal(1, Again.RecordCount);
			Assert.False(Again.Locate("ID", VariantHelper.op_Implicit(First), default(TLocateOptions)));
		}
	}
}
