/*
 * Small Windows helpers. GetWindowsDirectory copies the Windows folder path into a ref string by
 * asking first for the required size and then filling a buffer of that size. GetTaskBarHeight
 * derives the taskbar height from screen metrics. The static constructor only initializes
 * dependency units and calls an empty InitializeSystem.
 */
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace NorteNix.LANVATO.Code.Units {
    public sealed class System {
        static System() {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(System).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.ComCtrls).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.ShellAPI).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Windows).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.SysUtils).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Types).TypeHandle);
            InitializeSystem();
        }
        #region No type.
        /// <summary>
        /// The first API call, with a null buffer and size 0, returns the length needed, including
        /// the terminating null. The buffer is then sized to that and filled by the second call. If
        /// the first call returns 0, S is left unchanged and the method returns false.
        /// </summary>
        public static bool GetWindowsDirectory(ref string S) {
            uint Count;
            global::System.Text.StringBuilder Buffer;
            bool Result;
            Buffer = new global::System.Text.StringBuilder();
            Count = Borland.Vcl.Units.Windows.GetWindowsDirectory(null, 0);
            try {
                if (Count > 0) {
                    Buffer.Length =(int)Count;
                    Count = Borland.Vcl.Units.Windows.GetWindowsDirectory(Buffer, Count);
                    S = Buffer.ToString();
                }
            } finally {
                // Zero from either call means failure; a nonzero count from the last call made
                // gives true.
                Result = Count != 0;
                Borland.Delphi.TObjectHelper.Free(Buffer);
            }
            return Result;
        }
        #endregion
        /// <summary>
        /// The height of the taskbar at the bottom of the screen: what the work area leaves below it.
        /// </summary>
        public static int GetTaskBarHeight() {
            // Example: a 1080-pixel screen with a 1040-pixel work area gives 40; a taskbar docked
            // at a side leaves the heights equal and gives 0.
            return Borland.Vcl.Units.Forms.Screen.Height - Borland.Vcl.Units.Forms.Screen.WorkAreaHeight;
        }
        public static void InitializeSystem() {
        }
    }
}
