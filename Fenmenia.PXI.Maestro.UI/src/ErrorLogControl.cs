namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Entries of the Status Window.
    /// </summary>
    public static class ErrorLogControl
    {
        /// <summary>
        /// An entry that does something when it is double-clicked in the Status Window, such as
        /// highlighting the test plan node it refers to.
        /// </summary>
        public interface IErrorLogAction
        {
            void OnDoubleClick(TestPlanGUI mainForm);
        }
    }
}
