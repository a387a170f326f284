/*
 * Declares a string-returning delegate whose optional string argument defaults to null.
 */
namespace Telsarel.Act20mFrqAo.Dtm
{
    public delegate string CustomDelegate(string data = null);
}
