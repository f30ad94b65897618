/*
 * Byte enumeration of field data types, forty-two members from ftUnknown at zero to ftOraInterval
 * at forty-one; ordinals are implicit, so inserting a member shifts every later value and any
 * stored number.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public enum TFieldType : byte {
		ftUnknown,
		ftString,
		ftSmallint,
		ftInteger,
		ftWord,
		ftBoolean,
		ftFloat,
		ftCurrency,
		ftBCD,
		ftDate,
		ftTime,
		ftDateTime,
		ftBytes,
		ftVarBytes,
		ftAutoInc,
		ftBlob,
		ftMemo,
		ftGraphic,
		ftFmtMemo,
		ftParadoxOle,
		ftDBaseOle,
		ftTypedBinary,
		ftCursor,
		ftFixedChar,
		ftWideString,
		ftLargeint,
		ftADT,
		ftArray,
		ftReference,
		ftDataSet,
		ftOraBlob,
		ftOraClob,
		ftVariant,
		ftInterface,
		ftIDispatch,
		ftGuid,
		ftTimeStamp,
		ftFMTBcd,
		ftFixedWideChar,
		ftWideMemo,
		ftOraTimeStamp,
		ftOraInterval
	}
}
