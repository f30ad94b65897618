// Namespaces of the Borland runtime that src/ names in using directives and that hold nothing
// the program calls.
namespace Borland.Vcl.Classes { }
namespace Borland.Delphi.Helpers { }
namespace ShlObj { }
