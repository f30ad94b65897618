/*
 * Sets up shared state for data-aware controls and decides when a field's text may be mirrored for
 * right-to-left display. The static constructor first forces the static constructors of the units
 * this one depends on, in the listed order. It then calls InitializeControls, which installs one
 * VclDBScreenApplication as both Db.DBScreen and Db.DBApplication. DBUseRightToLeftAlignment
 * checks the locale and the control's BiDi mode, then defers to OkToChangeFieldAlignment for the
 * field's data type. The module-level state is BtnTypeName, SearchTickCount and the two Db globals
 * written at start-up.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using Borland.Vcl;

namespace Borland.Vcl.Units {
    public sealed class DBCtrls {
        /// <summary>
        /// Ten upper-case action names in a fixed order, from FIRST to REFRESH; an index into this
        /// array picks one name, so reordering it changes which name each index yields.
        /// </summary>
        internal static string[] BtnTypeName;
        /// <summary>
        /// Counter set to zero when the class is first initialized.
        /// </summary>
        internal static int SearchTickCount;
        /// <summary>
        /// Runs once, before the first use of DBCtrls. The dependency units are initialized before
        /// InitializeControls runs, so Db is ready when its DBScreen and DBApplication are
        /// assigned.
        /// </summary>
        static DBCtrls() {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DBCtrls).TypeHandle);
            BtnTypeName = new string[] {"FIRST", "PRIOR", "NEXT", "LAST", "INSERT", "DELETE", "EDIT", "POST", "CANCEL", "REFRESH"};
            SearchTickCount = 0;
            // Each call makes sure that type's static constructor has run; for a type already
            // initialized, RunClassConstructor returns without running it again.
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Windows).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Messages).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Contnrs).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Variants).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.SysUtils).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Classes).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Controls).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Forms).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Graphics).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Menus).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.StdCtrls).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.ExtCtrls).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Mask).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Buttons).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.ComCtrls).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Db).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Types).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.WinUtils).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Math).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DBConsts).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(VDBConsts).TypeHandle);
            // Initializing DBLogDlg and DBPWDlg installs the login and password dialog handlers in
            // Db, so loading DBCtrls also puts those in place.
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DBLogDlg).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DBPWDlg).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Clipbrd).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Dialogs).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Themes).TypeHandle);
            // Runs last, after Db's static constructor has completed through the call above.
            InitializeControls();
        }
        #region No type.
        /// <summary>
        /// Returns whether the field's alignment may be switched for right-to-left display. For a
        /// non-null field only the data type counts and Alignment is ignored: types from ftSmallint
        /// through ftDateTime in enum order, except ftBoolean, plus ftAutoInc and ftFMTBcd give
        /// false, and every other type gives true. Example: ftString, which precedes ftSmallint,
        /// gives true; ftInteger gives false.
        /// </summary>
        public static bool OkToChangeFieldAlignment(Borland.Vcl.TField AField, Borland.Vcl.TAlignment Alignment) {
            bool Result;
            if (AField != null) {
                int Allowed;
                // ftBoolean lies inside the ordinal range and is excluded explicitly; ftAutoInc
                // and ftFMTBcd lie past ftDateTime and are added explicitly.
                if (AField.DataType >= Borland.Vcl.TFieldType.ftSmallint && AField.DataType != Borland.Vcl.TFieldType.ftBoolean && (AField.DataType <= Borland.Vcl.TFieldType.ftDateTime || AField.DataType == Borland.Vcl.TFieldType.ftAutoInc || AField.DataType == Borland.Vcl.TFieldType.ftFMTBcd)) {
                    Allowed = 0;
                } else {
                    Allowed = 1;
                }
                Result = Allowed != 0;
            } else {
                // With no field there is no type to check, so only a centred alignment blocks the
                // switch.
                Result = !(Alignment == Borland.Vcl.TAlignment.taCenter);
            }
            return Result;
        }
        /// <summary>
        /// True only when the system locale is Middle Eastern, the control's BiDiMode is
        /// bdRightToLeft, and OkToChangeFieldAlignment allows it. A null field is treated as
        /// left-justified, which OkToChangeFieldAlignment accepts, so the result then rests on
        /// locale and BiDi mode alone.
        /// </summary>
        public static bool DBUseRightToLeftAlignment(Borland.Vcl.TControl AControl, Borland.Vcl.TField AField) {
            Borland.Vcl.TAlignment Alignment;
            bool Result;
            if (AField != null) {
                Alignment = AField.Alignment;
            } else {
                Alignment = Borland.Vcl.TAlignment.taLeftJustify;
            }
            int UseRightToLeft;
            // The checks short-circuit left to right: a non-Middle-East locale gives false before
            // AControl is read, so AControl must be non-null only when SysLocale.MiddleEast is
            // set.
            if (!SysUtils.SysLocale.MiddleEast || AControl.BiDiMode != Borland.Vcl.TBiDiMode.bdRightToLeft || !OkToChangeFieldAlignment(AField, Alignment)) {
                UseRightToLeft = 0;
            } else {
                UseRightToLeft = 1;
            }
            Result = UseRightToLeft != 0;
            return Result;
        }
        #endregion
        #region I.
        /// <summary>
        /// Names the control types of this unit as private fields; it has no behaviour.
        /// </summary>
        class DataControlTypes {
            IDataControl IDataControl;

            TPaintControl TPaintControl;

            TDBEdit TDBEdit;

            TDBCheckBox TDBCheckBox;

            TDBRadioGroup TDBRadioGroup;

            TDBMemo TDBMemo;

            TDBLookupControl TDBLookupControl;

            TDBLookupListBox TDBLookupListBox;

            TPopupDataList TPopupDataList;
        }
        #endregion
        /// <summary>
        /// Both globals end up referring to the same object, and the cast requires
        /// VclDBScreenApplication to implement IDBApplication, or it throws InvalidCastException. A
        /// second call replaces both with a fresh instance.
        /// </summary>
        public static void InitializeControls() {
            Db.DBScreen = new VclDBScreenApplication();
            Db.DBApplication = (Borland.Vcl.IDBApplication)Db.DBScreen;
        }
    }
}
