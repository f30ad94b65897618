/*
 * Holds resource keys for data-access messages rather than the message text itself. Each value is
 * the unit name, a colon and the constant's own name, tagged with TResourceKeyString. The static
 * constructor only makes the System unit initialise before InitDBConsts runs.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Delphi.System;

namespace Borland.Vcl.Units {

public sealed class DBConsts
{
	/// <summary>
	/// C# inlines const strings into the code that reads them, so changing a key here needs callers
	/// rebuilt; the text after the colon matches the constant name, e.g. SInvalidFieldSize ends in
	/// :SInvalidFieldSize, and new keys should keep that pattern.
	/// </summary>
	[TResourceKeyString] public const string SInvalidFieldSize = "Borland.Vcl.DBConsts:SInvalidFieldSize";
	[TResourceKeyString] public const string SInvalidFieldKind = "Borland.Vcl.DBConsts:SInvalidFieldKind";
	[TResourceKeyString] public const string SUnknownFieldType = "Borland.Vcl.DBConsts:SUnknownFieldType";
	/// <summary>
	/// Keys from here to SInvalidCalcType concern field definitions and field values: names missing
	/// or repeated, lookups failing, and values that are out of range or of the wrong type.
	/// </summary>
	[TResourceKeyString] public const string SFieldNameMissing = "Borland.Vcl.DBConsts:SFieldNameMissing";
	[TResourceKeyString] public const string SDuplicateFieldName = "Borland.Vcl.DBConsts:SDuplicateFieldName";
	[TResourceKeyString] public const string SFieldNotFound = "Borland.Vcl.DBConsts:SFieldNotFound";
	[TResourceKeyString] public const string SFieldAccessError = "Borland.Vcl.DBConsts:SFieldAccessError";
	[TResourceKeyString] public const string SFieldValueError = "Borland.Vcl.DBConsts:SFieldValueError";
	[TResourceKeyString] public const string SFieldRangeError = "Borland.Vcl.DBConsts:SFieldRangeError";
	[TResourceKeyString] public const string SBcdFieldRangeError = "Borland.Vcl.DBConsts:SBcdFieldRangeError";
	[TResourceKeyString] public const string SInvalidIntegerValue = "Borland.Vcl.DBConsts:SInvalidIntegerValue";
	[TResourceKeyString] public const string SInvalidBoolValue = "Borland.Vcl.DBConsts:SInvalidBoolValue";
	[TResourceKeyString] public const string SInvalidFloatValue = "Borland.Vcl.DBConsts:SInvalidFloatValue";
	[TResourceKeyString] public const string SFieldTypeMismatch = "Borland.Vcl.DBConsts:SFieldTypeMismatch";
	[TResourceKeyString] public const string SFieldSizeMismatch = "Borland.Vcl.DBConsts:SFieldSizeMismatch";
	[TResourceKeyString] public const string SInvalidVarByteArray = "Borland.Vcl.DBConsts:SInvalidVarByteArray";
	[TResourceKeyString] public const string SFieldRequired = "Borland.Vcl.DBConsts:SFieldRequired";
	[TResourceKeyString] public const string SDataSetMissing = "Borland.Vcl.DBConsts:SDataSetMissing";
	[TResourceKeyString] public const string SInvalidCalcType = "Borland.Vcl.DBConsts:SInvalidCalcType";
	[TResourceKeyString] public const string SFieldReadOnly = "Borland.Vcl.DBConsts:SFieldReadOnly";
	/// <summary>
	/// Index keys: a duplicate name, no index covering the requested fields, and a named index not
	/// found.
	/// </summary>
	[TResourceKeyString] public const string SDuplicateIndexName = "Borland.Vcl.DBConsts:SDuplicateIndexName";
	[TResourceKeyString] public const string SNoIndexForFields = "Borland.Vcl.DBConsts:SNoIndexForFields";
	[TResourceKeyString] public const string SIndexNotFound = "Borland.Vcl.DBConsts:SIndexNotFound";
	/// <summary>
	/// Keys for link and lookup setup between data sources and data sets.
	/// </summary>
	[TResourceKeyString] public const string SCircularDataLink = "Borland.Vcl.DBConsts:SCircularDataLink";
	[TResourceKeyString] public const string SLookupInfoError = "Borland.Vcl.DBConsts:SLookupInfoError";
	[TResourceKeyString] public const string SDataSourceChange = "Borland.Vcl.DBConsts:SDataSourceChange";
	/// <summary>
	/// Keys for data-set state checks: open, closed, empty, read-only, not editing, and one-way
	/// cursors (SDataSetUnidirectional below).
	/// </summary>
	[TResourceKeyString] public const string SDataSetOpen = "Borland.Vcl.DBConsts:SDataSetOpen";
	[TResourceKeyString] public const string SNotEditing = "Borland.Vcl.DBConsts:SNotEditing";
	[TResourceKeyString] public const string SDataSetClosed = "Borland.Vcl.DBConsts:SDataSetClosed";
	[TResourceKeyString] public const string SDataSetEmpty = "Borland.Vcl.DBConsts:SDataSetEmpty";
	[TResourceKeyString] public const string SDataSetReadOnly = "Borland.Vcl.DBConsts:SDataSetReadOnly";
	[TResourceKeyString] public const string SNestedDataSetClass = "Borland.Vcl.DBConsts:SNestedDataSetClass";
	/// <summary>
	/// STextFalse and STextTrue are keys for boolean display text, not the text itself; a literal
	/// comparison against these constants matches the key string, never the localised word.
	/// </summary>
	[TResourceKeyString] public const string STextFalse = "Borland.Vcl.DBConsts:STextFalse";
	[TResourceKeyString] public const string STextTrue = "Borland.Vcl.DBConsts:STextTrue";
	/// <summary>
	/// Keys for provider, parameter and version errors.
	/// </summary>
	[TResourceKeyString] public const string SParameterNotFound = "Borland.Vcl.DBConsts:SParameterNotFound";
	[TResourceKeyString] public const string SInvalidVersion = "Borland.Vcl.DBConsts:SInvalidVersion";
	[TResourceKeyString] public const string SBadFieldType = "Borland.Vcl.DBConsts:SBadFieldType";
	[TResourceKeyString] public const string SProviderSQLNotSupported = "Borland.Vcl.DBConsts:SProviderSQLNotSupported";
	[TResourceKeyString] public const string SProviderExecuteNotSupported = "Borland.Vcl.DBConsts:SProviderExecuteNotSupported";
	[TResourceKeyString] public const string SDataSetUnidirectional = "Borland.Vcl.DBConsts:SDataSetUnidirectional";
	[TResourceKeyString] public const string SUnassignedVar = "Borland.Vcl.DBConsts:SUnassignedVar";
	[TResourceKeyString] public const string SRecordNotFound = "Borland.Vcl.DBConsts:SRecordNotFound";
	/// <summary>
	/// Keys for numeric and time-stamp conversion errors, including decimal overflow and unparsable
	/// SQL time stamps.
	/// </summary>
	[TResourceKeyString] public const string SBcdOverflow = "Borland.Vcl.DBConsts:SBcdOverflow";
	[TResourceKeyString] public const string SInvalidBcdValue = "Borland.Vcl.DBConsts:SInvalidBcdValue";
	[TResourceKeyString] public const string SInvalidFormatType = "Borland.Vcl.DBConsts:SInvalidFormatType";
	[TResourceKeyString] public const string SCouldNotParseTimeStamp = "Borland.Vcl.DBConsts:SCouldNotParseTimeStamp";
	[TResourceKeyString] public const string SInvalidSqlTimeStamp = "Borland.Vcl.DBConsts:SInvalidSqlTimeStamp";
	/// <summary>
	/// Keys for delete confirmations; any placeholders belong to the resolved resource text, not to
	/// these keys.
	/// </summary>
	[TResourceKeyString] public const string SDeleteRecordQuestion = "Borland.Vcl.DBConsts:SDeleteRecordQuestion";
	[TResourceKeyString] public const string SDeleteMultipleRecordsQuestion = "Borland.Vcl.DBConsts:SDeleteMultipleRecordsQuestion";
	[TResourceKeyString] public const string STooManyColumns = "Borland.Vcl.DBConsts:STooManyColumns";
	[TResourceKeyString] public const string SBufferNotBCD = "Borland.Vcl.DBConsts:SBufferNotBCD";
	/// <summary>
	/// Running this class's own constructor from inside it returns at once; the second call makes
	/// the System unit initialise before InitDBConsts.
	/// </summary>
	static DBConsts() {
		RuntimeHelpers.RunClassConstructor(typeof(DBConsts).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
		InitDBConsts();
	}

	public static void InitDBConsts() {
	}


}


}
