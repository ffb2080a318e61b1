/*
 * A method that takes no arguments and returns a T.
 */
namespace Branevik.Lib.WindowsUI.Control
{
	public delegate T ArglessGenericMethod<T>();
}
