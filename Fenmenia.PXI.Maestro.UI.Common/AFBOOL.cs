namespace Fenmenia.PXI.Maestro.UI.Common
{
    /// <summary>
    /// The test engine's 32-bit boolean. It is passed by value and in arrays to native code, and
    /// its names match bool.ToString() ("True"/"False"), so a bool's text converts straight to it.
    /// </summary>
    public enum AFBOOL
    {
        False = 0,
        True = 1
    }
}
