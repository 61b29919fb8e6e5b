/*
 * Encodes text as UTF-16 bytes and replaces each byte with its EncryptData character, so the
 * output has two characters for every UTF-16 code unit of input.
 */
using System.Text;

public class Encrypter
{
    public static string Encrypt(string text)
    {
        StringBuilder localETextBuilder = new StringBuilder();
        byte[] bytes = Encoding.Unicode.GetBytes(text);

        for (int i = 0; i < bytes.Length; i++)
        {
            localETextBuilder.Append(EncryptData.gate.GetEncryptedByte(bytes[i]));
        }

        return localETextBuilder.ToString();
    }
}
