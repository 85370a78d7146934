namespace Fenmenia.PXI.Maestro.UI.Common
{
    /// <summary>
    /// Implemented by an object whose enum properties offer only some of their members;
    /// EnumTextTypeConverter asks it which members to list.
    /// </summary>
    public interface IEnumTextValidator
    {
        bool IsValidEnumMember(System.Enum enumMember);
    }
}
