namespace Fenmenia.PXI.Maestro.UI.Common
{
    public enum AFBOOL { False = 0, True = 1 }
}
