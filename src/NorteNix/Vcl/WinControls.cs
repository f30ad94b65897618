// The namespace of the NorteNix window controls, which src/ names in its using directives.
namespace NorteNix.Vcl.WinControls { }
