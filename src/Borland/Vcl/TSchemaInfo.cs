/*
 * Byte enumeration of forty schema categories, from siAsserts at zero through siProviderSpecific
 * at thirty-nine.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TSchemaInfo : byte {
		siAsserts,
		siCatalogs,
		siCharacterSets,
		siCollations,
		siColumns,
		siCheckConstraints,
		siConstraintColumnUsage,
		siConstraintTableUsage,
		siKeyColumnUsage,
		siReferentialConstraints,
		siTableConstraints,
		siColumnsDomainUsage,
		siIndexes,
		siColumnPrivileges,
		siTablePrivileges,
		siUsagePrivileges,
		siProcedures,
		siSchemata,
		siSQLLanguages,
		siStatistics,
		siTables,
		siTranslations,
		siProviderTypes,
		siViews,
		siViewColumnUsage,
		siViewTableUsage,
		siProcedureParameters,
		siForeignKeys,
		siPrimaryKeys,
		siProcedureColumns,
		siDBInfoKeywords,
		siDBInfoLiterals,
		siCubes,
		siDimensions,
		siHierarchies,
		siLevels,
		siMeasures,
		siProperties,
		siMembers,
		siProviderSpecific
	}
}
