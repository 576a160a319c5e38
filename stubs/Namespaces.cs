// Empty namespaces that first-commit files import and take nothing from: DG.Tweening (the DOTween
// tweening library), CString and Debugger (tolua's string and logging helpers).
namespace DG.Tweening { }
namespace CString { }
namespace Debugger { }
