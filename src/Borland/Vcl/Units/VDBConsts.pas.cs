/*
 * Holds resource keys for messages of the data-control units. Each constant is a lookup key rather
 * than the message text and is resolved through LoadResString, as RemoteLoginDialog does for
 * SRemoteLogin.
 */
using Borland.Delphi;
using Borland.Delphi.Units;

namespace Borland.Vcl.Units {
    public sealed class VDBConsts {
        [global::Borland.Delphi.TResourceKeyStringAttribute()]
        public const string SDataSourceFixed = "Borland.Vcl.VDBConsts:SDataSourceFixed";
        [global::Borland.Delphi.TResourceKeyStringAttribute()]
        public const string SPropDefByLookup = "Borland.Vcl.VDBConsts:SPropDefByLookup";
        [global::Borland.Delphi.TResourceKeyStringAttribute()]
        public const string SRemoteLogin = "Borland.Vcl.VDBConsts:SRemoteLogin";
        /// <summary>
        /// The System unit is initialized before InitializeConsts, so it is ready before this unit
        /// finishes initializing.
        /// </summary>
        static VDBConsts() {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(VDBConsts).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
            InitializeConsts();
        }
        public static void InitializeConsts() {
        }
    }
}
