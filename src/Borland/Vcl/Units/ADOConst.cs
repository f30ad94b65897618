/*
 * Holds the ADO unit's message identifiers as string constants. Their values are resource keys
 * made of a unit name, a colon and an identifier, not the message text. Callers pass such a key to
 * a resource loader to get the message, as Db does with its DBConsts keys. The static constructor
 * makes sure the Delphi System unit is initialized before the InitializeResources hook runs.
 */
namespace Borland.Vcl.Units
{
	public sealed class ADOConst
	{
		/// <summary>
		/// The attribute marks each constant below as a resource key. Each value repeats its own
		/// constant name after the colon, so a new entry must keep the name and the key in step.
		/// </summary>
		[global::Borland.Delphi.TResourceKeyStringAttribute]
		public const global::System.String SMissingConnection = "Borland.Vcl.ADOConst:SMissingConnection";
		[global::Borland.Delphi.TResourceKeyStringAttribute]
		public const global::System.String SNoDetailFilter = "Borland.Vcl.ADOConst:SNoDetailFilter";
		[global::Borland.Delphi.TResourceKeyStringAttribute]
		public const global::System.String SBookmarksRequired = "Borland.Vcl.ADOConst:SBookmarksRequired";
		[global::Borland.Delphi.TResourceKeyStringAttribute]
		public const global::System.String SMissingCommandText = "Borland.Vcl.ADOConst:SMissingCommandText";
		[global::Borland.Delphi.TResourceKeyStringAttribute]
		public const global::System.String SNoResultSet = "Borland.Vcl.ADOConst:SNoResultSet";
		[global::Borland.Delphi.TResourceKeyStringAttribute]
		public const global::System.String SADOCreateError = "Borland.Vcl.ADOConst:SADOCreateError";
		[global::Borland.Delphi.TResourceKeyStringAttribute]
		public const global::System.String SEventsNotSupported = "Borland.Vcl.ADOConst:SEventsNotSupported";
		[global::Borland.Delphi.TResourceKeyStringAttribute]
		public const global::System.String SUsupportedFieldType = "Borland.Vcl.ADOConst:SUsupportedFieldType";
		[global::Borland.Delphi.TResourceKeyStringAttribute]
		public const global::System.String SNoMatchingADOType = "Borland.Vcl.ADOConst:SNoMatchingADOType";
		[global::Borland.Delphi.TResourceKeyStringAttribute]
		public const global::System.String SConnectionRequired = "Borland.Vcl.ADOConst:SConnectionRequired";
		[global::Borland.Delphi.TResourceKeyStringAttribute]
		public const global::System.String SCantRequery = "Borland.Vcl.ADOConst:SCantRequery";
		[global::Borland.Delphi.TResourceKeyStringAttribute]
		public const global::System.String SNoFilterOptions = "Borland.Vcl.ADOConst:SNoFilterOptions";
		[global::Borland.Delphi.TResourceKeyStringAttribute]
		public const global::System.String SRecordsetNotOpen = "Borland.Vcl.ADOConst:SRecordsetNotOpen";
		[global::Borland.Delphi.TResourceKeyStringAttribute]
		public const global::System.String sNameAttr = "Borland.Vcl.ADOConst:sNameAttr";
		[global::Borland.Delphi.TResourceKeyStringAttribute]
		public const global::System.String sValueAttr = "Borland.Vcl.ADOConst:sValueAttr";
		static ADOConst()
		{
			// Passing this class's own type does not rerun the constructor, because the runtime
			// runs a type initializer at most once.
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.ADOConst).TypeHandle);
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
			// Called last, so it runs only after System is initialized. Its body is empty.
			InitializeResources();
		}
		/// <summary>
		/// Class constructor for Unit Borland.Vcl.ADOConst
		/// </summary>
		public static void InitializeResources()
		{
		}
	}
}
