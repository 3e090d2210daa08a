/*
 * Pairs a command's fixed request text with a settable reply value.
 */
namespace FenroTia.Model
{
    public interface ISolarCommand
    {
        string request { get; }
        string response { get; set; }
    }
}
