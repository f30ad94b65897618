/*
 * Byte enumeration of token kinds for SQL text, from stUnknown at zero to stDistinct at
 * twenty-five; clause keywords, operands and operators share one ordinal range.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.DBCommon")]
	public enum TSQLToken : byte {
		stUnknown,
		stTableName,
		stFieldName,
		stAscending,
		stDescending,
		stSelect,
		stFrom,
		stWhere,
		stGroupBy,
		stHaving,
		stUnion,
		stPlan,
		stOrderBy,
		stForUpdate,
		stEnd,
		stPredicate,
		stValue,
		stIsNull,
		stIsNotNull,
		stLike,
		stAnd,
		stOr,
		stNumber,
		stAllFields,
		stComment,
		stDistinct
	}
}
