/*
 * Contract for sending an email given recipient, subject and body, returning a bool.
 */
namespace Catalogo.Interfaces
{
    public interface IMail
    {
        bool SendMail(string to, string subject, string body);
    }
}
