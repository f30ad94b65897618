/*
 * COM-imported dual connection interface: open and close it, execute text, run transactions, read
 * errors and open schema rowsets. Member order fixes the vtable slots, so moving one member breaks
 * every call to the members after it.
 */
namespace Borland.Vcl {
	using System;
	using Borland.Delphi;
	using System.Runtime.InteropServices;
	using System.ComponentModel;
	
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("00000550-0000-0010-8000-00AA006D2EA4")]
	[TUnitName("Borland.Vcl.ADOInt")]
	public interface _Connection {
		[Browsable(false)]
		Properties Properties {
			get;
		}
		[Browsable(false)]
		string ConnectionString {
			get;
			[param: In()]
			set;
		}
		[Browsable(false)]
		int CommandTimeout {
			get;
			set;
		}
		[Browsable(false)]
		int ConnectionTimeout {
			get;
			set;
		}
		[Browsable(false)]
		string Version {
			get;
		}
		void Close();
		_Recordset Execute([In()] string CommandText, [OleVariant()] out object RecordsAffected, int Options);
		/// <summary>
		/// BeginTrans returns an int, while CommitTrans and RollbackTrans take nothing, so pairing
		/// them is left to the caller.
		/// </summary>
		int BeginTrans();
		void CommitTrans();
		void RollbackTrans();
		void Open([In()] string ConnectionString, [In()] string UserID, [In()] string Password, int Options);
		[Browsable(false)]
		Errors Errors {
			get;
		}
		[Browsable(false)]
		string DefaultDatabase {
			get;
			[param: In()]
			set;
		}
		/// <summary>
		/// Enum-valued properties such as IsolationLevel, CursorLocation and Mode travel as uint
		/// marked TOleEnum rather than as the byte-sized T* enumerations.
		/// </summary>
		[Browsable(false)]
		[TOleEnum()]
		uint IsolationLevel {
			[return: TOleEnum()]
			get;
			[param: TOleEnum()]
			set;
		}
		[Browsable(false)]
		int Attributes {
			get;
			set;
		}
		[Browsable(false)]
		[TOleEnum()]
		uint CursorLocation {
			[return: TOleEnum()]
			get;
			[param: TOleEnum()]
			set;
		}
		[Browsable(false)]
		[TOleEnum()]
		uint Mode {
			[return: TOleEnum()]
			get;
			[param: TOleEnum()]
			set;
		}
		[Browsable(false)]
		string Provider {
			get;
			[param: In()]
			set;
		}
		[Browsable(false)]
		int State {
			get;
		}
		/// <summary>
		/// Schema is passed as a uint, and Restrictions and SchemaID as variant objects.
		/// </summary>
		_Recordset OpenSchema([TOleEnum()] uint Schema, [OleVariant()] object Restrictions, [OleVariant()] object SchemaID);
		void Cancel();
	}
}
