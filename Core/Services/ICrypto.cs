/*
 * Encrypts and decrypts strings, with a settable EncryptionKey beside the two methods.
 */
namespace Core.Services
{
    public interface ICrypto
    {
        string EncryptionKey { get; set; }
        string Encrypt(string clearText);
        string Decrypt(string cipherText);
    }
}
