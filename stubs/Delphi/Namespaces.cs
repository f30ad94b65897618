// Namespaces of the Borland runtime that src/ names in using directives and that hold nothing
// the program calls.
namespace Borland.Vcl.Classes { }
namespace Borland.Vcl.MessageTable { }
namespace Borland.Vcl.SysInit { }
namespace Borland.Delphi.Exceptions { }
namespace Borland.Delphi.Windows { }
namespace Borland.Delphi.Helpers { }
namespace ShlObj { }
