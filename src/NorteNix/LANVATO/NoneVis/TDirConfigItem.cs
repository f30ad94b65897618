/*
 * Collection item holding a Dir string, an InWorkDir flag and a TFileAttributes object that it
 * owns and frees in Destroy. Setting Dir recomputes InWorkDir from the path's first characters;
 * InWorkDir can then be set on its own to override that result.
 */
using System;
using System.ComponentModel;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using NorteNix.Vcl;

namespace NorteNix.LANVATO.NoneVis
{
	/// <summary>
	/// Unit <c>NorteNix.LANVATO.NoneVis.FolderManager</c>
	/// </summary>
	[TUnitName("NorteNix.LANVATO.NoneVis.FolderManager")]
	public partial class TDirConfigItem : TListControlItem
	{
		internal string FDir;
		
		internal bool FInWorkDir;
		
		internal TFileAttributes FFileAttributes;
		
		
		internal void SetDir([In] string Value)
		{
			FDir = Value;
			// CopyString is 1-based: for "C:\Tools" the second test sees ":\" and clears
			// InWorkDir; "\\srv\x" matches the first test; "logs" gives "lo" and "og" and sets it.
			if (string.CompareOrdinal(CopyString(FDir, 1, 2), @"\\") == 0 || string.CompareOrdinal(CopyString(FDir, 2, 2), @":\") == 0)
			{
				FInWorkDir = false;
			}
			else
			{
				FInWorkDir = true;
			}
		}
		
		private static string CopyString(string S, int Index, int Count)
		{
			// Null or out-of-range input returns "" instead of throwing, and Count is clipped at
			// the end: ("C:", 2, 2) gives ":".
			if (S == null || Index < 1 || Index > S.Length || Count <= 0)
			{
				return "";
			}
			return S.Substring(Index - 1, System.Math.Min(Count, S.Length - Index + 1));
		}
		
		internal void SetInWorkDir([In] bool Value)
		{
			FInWorkDir = Value;
		}
		
		internal void SetFileAttributes([In] TFileAttributes Value)
		{
			FFileAttributes = Value;
		}
		
		public TDirConfigItem(TCollection Collection) : base(Collection)
		{
			// Dir goes through SetDir, where "" matches neither test, so InWorkDir comes out true.
			Dir = "";
			FInWorkDir = true;
			FFileAttributes = new TFileAttributes();
		}
		
		[Browsable(true)]
		public string Dir
		{
			[param: In]
			set
			{
				SetDir(value);
			}
			get
			{
				string result = FDir;
				return result;
			}
		}
		
		[Browsable(true)]
		[DefaultValue((short)(-1))]
		public bool InWorkDir
		{
			[param: In]
			set
			{
				SetInWorkDir(value);
			}
			get
			{
				bool result = FInWorkDir;
				return result;
			}
		}
		
		[Browsable(true)]
		public TFileAttributes FileAttributes
		{
			[param: In]
			set
			{
				SetFileAttributes(value);
			}
			get
			{
				TFileAttributes result = FFileAttributes;
				return result;
			}
		}
		
		public override void Destroy()
		{
			// Disposed_ keeps a second Destroy from freeing FFileAttributes again.
			if (!Disposed_)
			{
				FFileAttributes.Free();
				base.Destroy();
				Disposed_ = true;
			}
		}
		
		/// <summary>
		/// The class reference of TDirConfigItem, the item class of TDirConfigItems.
		/// </summary>
		public class DirConfigItemFactory : TListControlItem.ListControlItemClass
		{
			public static readonly DirConfigItemFactory Instance = new DirConfigItemFactory();
			
			public DirConfigItemFactory()
			{
				FInstanceTypeHandle = typeof(TDirConfigItem).TypeHandle;
			}
		}
		
		static TDirConfigItem()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Units.FolderManager).TypeHandle);
		}
		
	}
	
}
