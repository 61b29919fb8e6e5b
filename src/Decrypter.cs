/*
 * Reverses Encrypter by mapping each character back to one byte through the shared EncryptData
 * table and reading those bytes as UTF-16 text.
 */
using System.Text;

public class Decrypter
{
    public static string Decrypt(string text)
    {
        byte[] localBytes = new byte[text.Length];

        for (int i = 0; i < text.Length; i++)
        {
            localBytes[i] = EncryptData.gate.GetDecryptedByte(text[i]);
        }

        return Encoding.Unicode.GetString(localBytes);
    }
}
