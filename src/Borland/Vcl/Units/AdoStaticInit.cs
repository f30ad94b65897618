/*
 * Builds two shared TOleVarData records once, when the class is first used, by setting their two
 * reserved words to fixed values. It then initializes the System, Windows, ActiveX, Variants and
 * ComObj units before calling the empty InitializeStatics hook.
 */
namespace Borland.Vcl.Units
{
	public sealed class AdoStaticInit
	{
		public static global::Borland.Vcl.TOleVarData NullVariantData;
		public static global::Borland.Vcl.TOleVarData EmptyParamData;
		static AdoStaticInit()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.AdoStaticInit).TypeHandle);
			// This local has the same name as the static field and hides it. Each record is filled
			// in a local and then stored through the class-qualified name.
			global::Borland.Vcl.TOleVarData NullVariantData = new global::Borland.Vcl.TOleVarData();
			NullVariantData.Reserved1 = ((global::System.Int64)(1));
			NullVariantData.Reserved2 = ((global::System.Int64)(0));
			AdoStaticInit.NullVariantData = NullVariantData;
			global::Borland.Vcl.TOleVarData EmptyParamData = new global::Borland.Vcl.TOleVarData();
			EmptyParamData.Reserved1 = ((global::System.Int64)(10));
			EmptyParamData.Reserved2 = ((global::System.Int64)(2147614724));
			AdoStaticInit.EmptyParamData = EmptyParamData;
			// The dependent units are initialized only after both records are stored.
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ActiveX).TypeHandle);
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Variants).TypeHandle);
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ComObj).TypeHandle);
			InitializeStatics();
		}
		/// <summary>
		/// Class constructor for Unit Borland.Vcl.ADOInt
		/// </summary>
		public static void InitializeStatics()
		{
		}
	}
}
