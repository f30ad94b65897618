/*
 * COM-imported dual interface for one command parameter, covering its name, value, type,
 * direction, precision, scale, size and attributes. As with the other ComImport interfaces,
 * declaration order defines the call slots.
 */
namespace Borland.Vcl {
	using System;
	using Borland.Delphi;
	using System.Runtime.InteropServices;
	using System.ComponentModel;
	
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("0000050C-0000-0010-8000-00AA006D2EA4")]
	[TUnitName("Borland.Vcl.ADOInt")]
	public interface _Parameter {
		[Browsable(false)]
		Properties Properties {
			get;
		}
		[Browsable(false)]
		string Name {
			get;
			[param: In()]
			set;
		}
		/// <summary>
		/// Value is typed TOleVarData, unlike the object-based variant arguments used elsewhere.
		/// </summary>
		[Browsable(false)]
		TOleVarData Value {
			get;
			set;
		}
		[Browsable(false)]
		[TOleEnum()]
		uint Type_ {
			[return: TOleEnum()]
			get;
			[param: TOleEnum()]
			set;
		}
		[Browsable(false)]
		[TOleEnum()]
		uint Direction {
			[return: TOleEnum()]
			get;
			[param: TOleEnum()]
			set;
		}
		[Browsable(false)]
		byte Precision {
			get;
			set;
		}
		[Browsable(false)]
		byte NumericScale {
			get;
			set;
		}
		[Browsable(false)]
		int Size {
			get;
			set;
		}
		/// <summary>
		/// AppendChunk takes its data as a variant object.
		/// </summary>
		void AppendChunk([OleVariant()] object Val);
		[Browsable(false)]
		int Attributes {
			get;
			set;
		}
		
	}
}
