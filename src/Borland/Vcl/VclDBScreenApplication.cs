/*
 * Adapts the VCL global Screen and Application objects to the IDBScreen and IDBApplication
 * interfaces, so code that sees only those interfaces can read and set the cursor, read and set
 * the application title, and pump pending messages. Cursor values are translated in both
 * directions between TCursor and TDBScreenCursor. No state is kept here: every call reads or
 * writes Forms.Screen or Forms.Application directly. The remaining members forward TObject-style
 * class queries to TObjectHelper, with a nested metaclass serving as Self for the static ones.
 */
namespace Borland.Vcl {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using Microsoft.Win32;
    using Borland.Delphi.Units;
    using Borland.Delphi;
    using Borland.Vcl.Units;
    
    
    internal partial class VclDBScreenApplication : IDBScreen, IDBApplication {
        
        /// <summary>
        /// Maps the screen's current cursor onto the interface's enum. Any cursor other than the
        /// three listed reports as dcrOther, so the exact cursor cannot be read back through this
        /// interface.
        /// </summary>
        public TDBScreenCursor GetCursor() {
            
            TDBScreenCursor result = default(TDBScreenCursor);
            switch (Borland.Vcl.Units.Forms.Screen.Cursor) {
                case Borland.Vcl.TCursor.crSQLWait:
                    result = TDBScreenCursor.dcrSQLWait;
                    break;
                case Borland.Vcl.TCursor.crHourGlass:
                    result = TDBScreenCursor.dcrHourGlass;
                    break;
                case Borland.Vcl.TCursor.crDefault:
                    result = TDBScreenCursor.dcrDefault;
                    break;
                default:
                    result = TDBScreenCursor.dcrOther;
                    break;
            }
            return result;
        }
        
        public void SetCursor(TDBScreenCursor Cursor) {
            // dcrOther and any unlisted value fall to the default branch and leave Screen.Cursor
            // unchanged, so passing back a dcrOther read from GetCursor does nothing.
            switch (Cursor) {
                case TDBScreenCursor.dcrDefault:
                    Borland.Vcl.Units.Forms.Screen.Cursor = Borland.Vcl.TCursor.crDefault;
                    break;
                case TDBScreenCursor.dcrHourGlass:
                    Borland.Vcl.Units.Forms.Screen.Cursor = Borland.Vcl.TCursor.crHourGlass;
                    break;
                case TDBScreenCursor.dcrSQLWait:
                    Borland.Vcl.Units.Forms.Screen.Cursor = Borland.Vcl.TCursor.crSQLWait;
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Reads Application.Title on each call, and SetTitle writes it straight back; nothing is
        /// cached in this adapter.
        /// </summary>
        public string GetTitle() {
            
            global::System.String result = default(global::System.String);
            result = Borland.Vcl.Units.Forms.Application.Title;
            return result;
        }
        
        /// <summary>
        /// Hands control to the VCL message loop to process pending window messages, so other event
        /// handlers can run before this call returns.
        /// </summary>
        public void ProcessMessages() {
            Borland.Vcl.Units.Forms.Application.ProcessMessages();
        }
        
        public void SetTitle([In()] global::System.String Value) {
            Borland.Vcl.Units.Forms.Application.Title = Value;
        }
        
        /// <summary>
        /// Frees this adapter through TObjectHelper; the reference must not be used afterward.
        /// </summary>
        public void Free() {
            Borland.Delphi.TObjectHelper.Free(this);
        }
        
        public Borland.Delphi.ClassMetaType ClassType(
                    ) {
            return Borland.Delphi.TObjectHelper.ClassType(this);
        }
        
        /// <summary>
        /// The static class queries take the nested factory metaclass as Self instead of an
        /// instance, and each forwards to the matching TObjectHelper routine.
        /// </summary>
        public static string ClassName(VclDBScreenApplicationFactory Self) {
            return Borland.Delphi.TObjectHelper.ClassName(Self);
        }
        
        public static bool ClassNameIs(VclDBScreenApplicationFactory Self, [In()] string Name) {
            return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
        }
        
        public static Borland.Delphi.ClassMetaType ClassParent(VclDBScreenApplicationFactory Self) {
            return Borland.Delphi.TObjectHelper.ClassParent(Self);
        }
        
        public static global::System.Type ClassInfo(VclDBScreenApplicationFactory Self) {
            return Borland.Delphi.TObjectHelper.ClassInfo(Self);
        }
        
        public static bool InheritsFrom(VclDBScreenApplicationFactory Self, Borland.Delphi.ClassMetaType AClass) {
            return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        public static global::System.Reflection.MemberInfo MethodAddress(VclDBScreenApplicationFactory Self, [In()] string AName) {
            return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
        }
        
        public static string MethodName(VclDBScreenApplicationFactory Self, global::System.Reflection.MemberInfo ACode) {
            return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
        }
        
        public object FieldAddress([In()] string AName) {
            return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
        }
        
        /// <summary>
        /// Message is passed by ref, so any change a dispatched handler makes to it reaches the
        /// caller.
        /// </summary>
        public void Dispatch(ref object Message) {
            Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
        }
        
        /// <summary>
        /// Metaclass for this adapter: its constructor records the adapter's runtime type handle in
        /// FInstanceTypeHandle, and instances of it are what the static queries above receive as
        /// Self.
        /// </summary>
        public class VclDBScreenApplicationFactory : Borland.Delphi.ClassMetaType {
            public VclDBScreenApplicationFactory() { FInstanceTypeHandle = typeof(VclDBScreenApplication).TypeHandle; }
        }
    }
}
