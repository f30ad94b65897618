/*
 * Declares a COM dual interface for a database recordset, giving managed code access to an
 * existing COM object: opening a source over a connection, moving a cursor between the BOF and EOF
 * markers, reading and writing field values through Fields or the Collect indexer, and saving,
 * filtering, sorting or batching changes. Calls cross COM interop, so arguments are converted
 * according to the In, MarshalAs and OleVariant attributes, and members tagged TOleEnum pass
 * enumeration values as plain unsigned integers.
 */
namespace Borland.Vcl {
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;


/// <summary>
/// ComImport with this Guid binds the interface to the COM type; member declaration order defines
/// the vtable slots, so reordering, adding or removing a member would route calls to the wrong
/// method.
/// </summary>
[ComImport]
[TUnitName("Borland.Vcl.ADOInt")]
[Guid("00000555-0000-0010-8000-00AA006D2EA4")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
public interface _Recordset
{
  [Browsable(false)]
  Properties Properties {
      get;
  }
  [Browsable(false)]
  [TOleEnum]
  uint AbsolutePosition {
      [return: TOleEnum]
      get;
      [param: TOleEnum]
      set;
  }
  /// <summary>
  /// The active connection is exposed as three methods rather than a property: one setter marshals
  /// an object as IDispatch, one takes a variant, and the getter returns a variant.
  /// </summary>
  void set_ActiveConnection([In, MarshalAs(UnmanagedType.IDispatch)] object pvar);
  void _set_ActiveConnection([OleVariant] object pvar);
  [return: OleVariant]
  object get_ActiveConnection();
  /// <summary>
  /// WordBool is the 16-bit COM boolean returned across the interface.
  /// </summary>
  [Browsable(false)]
  WordBool BOF {
      get;
  }
  [Browsable(false)]
  TOleVarData Bookmark {
      get;
      set;
  }
  [Browsable(false)]
  int CacheSize {
      get;
      set;
  }
  [Browsable(false)]
  [TOleEnum]
  uint CursorType {
      [return: TOleEnum]
      get;
      [param: TOleEnum]
      set;
  }
  [Browsable(false)]
  WordBool EOF {
      get;
  }
  [Browsable(false)]
  Fields Fields {
      get;
  }
  [Browsable(false)]
  [TOleEnum]
  uint LockType {
      [return: TOleEnum]
      get;
      [param: TOleEnum]
      set;
  }
  [Browsable(false)]
  int MaxRecords {
      get;
      set;
  }
  [Browsable(false)]
  int RecordCount {
      get;
  }
  /// <summary>
  /// Source also has two setters, one taking any object and one taking a string, each filling its
  /// own slot.
  /// </summary>
  void set_Source([In] object pvSource);
  void _set_Source([In] string pvSource);
  [return: OleVariant]
  object get_Source();
  void AddNew([OleVariant] object FieldList, [OleVariant] object Values);
  void CancelUpdate();
  void Close();
  void Delete([TOleEnum] uint AffectRecords);
  [return: OleVariant]
  object GetRows(int Rows, [OleVariant] object Start, [OleVariant] object Fields);
  void Move(int NumRecords, [OleVariant] object Start);
  void MoveNext();
  void MovePrevious();
  void MoveFirst();
  void MoveLast();
  void Open([OleVariant] object Source, [OleVariant] object ActiveConnection, [TOleEnum] uint CursorType, [TOleEnum] uint LockType, int Options);
  void Requery(int Options);
  void _xResync([TOleEnum] uint AffectRecords);
  void Update([OleVariant] object Fields, [OleVariant] object Values);
  [Browsable(false)]
  [TOleEnum]
  uint AbsolutePage {
      [return: TOleEnum]
      get;
      [param: TOleEnum]
      set;
  }
  [Browsable(false)]
  [TOleEnum]
  uint EditMode {
      [return: TOleEnum]
      get;
  }
  [OleVariant]
  [Browsable(false)]
  object Filter {
      [return: OleVariant]
      get;
      [param: OleVariant]
      set;
  }
  [Browsable(false)]
  int PageCount {
      get;
  }
  [Browsable(false)]
  int PageSize {
      get;
      set;
  }
  [Browsable(false)]
  string Sort {
      get;
      [param: In]
      set;
  }
  [Browsable(false)]
  int Status {
      get;
  }
  [Browsable(false)]
  int State {
      get;
  }
  _Recordset _xClone();
  void UpdateBatch([TOleEnum] uint AffectRecords);
  void CancelBatch([TOleEnum] uint AffectRecords);
  [TOleEnum]
  [Browsable(false)]
  uint CursorLocation {
      [return: TOleEnum]
      get;
      [param: TOleEnum]
      set;
  }
  _Recordset NextRecordset([OleVariant] out Object RecordsAffected);
  WordBool Supports([TOleEnum] uint CursorOptions);
  /// <summary>
  /// IndexerName makes the indexer's accessors appear as get_Collect and set_Collect; both the
  /// index and the value travel as variants.
  /// </summary>
  [IndexerName("Collect")]
  [Browsable(false)]
  Object this[[OleVariant] object Index] {
      [return: OleVariant]
      get;
      [param: OleVariant]
      set;
  }
  [TOleEnum]
  [Browsable(false)]
  uint MarshalOptions {
      [return: TOleEnum]
      get;
      [param: TOleEnum]
      set;
  }
  void Find([In] string Criteria, int SkipRecords, [TOleEnum] uint SearchDirection, [OleVariant] object Start);
  void Cancel();
  [Browsable(false)]
  Object DataSource {
      [return: MarshalAs(UnmanagedType.IUnknown)]
      get;
      [param: In, MarshalAs(UnmanagedType.IUnknown)]
      set;
  }
  void Save([In] string FileName, [TOleEnum] uint PersistFormat);
  [Browsable(false)]
  Object ActiveCommand {
      [return: MarshalAs(UnmanagedType.IDispatch)]
      get;
  }
  [Browsable(false)]
  WordBool StayInSync {
      get;
      set;
  }
  string GetString([TOleEnum] uint StringFormat, int NumRows, [In] string ColumnDelimeter, [In] string RowDelimeter, [In] string NullExpr);
  [Browsable(false)]
  string DataMember {
    get;
    [param: In]
    set;
  }
  /// <summary>
  /// The comparison outcome comes back as an enumeration value, not as a signed number.
  /// </summary>
  [return: TOleEnum]
  uint CompareBookmarks(TOleVarData Bookmark1, TOleVarData Bookmark2);
  /// <summary>
  /// Unlike _xClone above, this clone takes a lock type argument.
  /// </summary>
  _Recordset Clone([TOleEnum] uint LockType);
  void Resync([TOleEnum] uint AffectRecords, [TOleEnum] uint ResyncValues);
  void Seek([OleVariant] object KeyValues, [TOleEnum] uint SeekOption);
  [Browsable(false)]
  string Index {
      get;
      [param: In]
      set;
  }
}
}
