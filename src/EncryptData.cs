/*
 * Holds one shared table that maps each byte value 0–255 to its own character and back; Encrypter
 * and Decrypter both reach it through the static gate instance.
 */
using UnityEngine;

public class EncryptData
{
    public static readonly EncryptData gate = new EncryptData();

    private char[] encryptBytes;

    private EncryptData()
    {
        encryptBytes = new char[256];
        for (int i = 0; i < encryptBytes.Length; i++)
        {
            // Each byte maps to a fixed offset plus its value, so all 256 characters are distinct;
            // for example, byte 3 becomes char 13379.
            encryptBytes[i] = (char)(13376 + i);
        }
    }

    public char GetEncryptedByte(byte b) => encryptBytes[b];
    /// <summary>
    /// Does a linear search over the 256 entries; a character outside the table logs an error and
    /// decodes as byte 0.
    /// </summary>
    public byte GetDecryptedByte(char c)
    {
        for (int i = 0; i < encryptBytes.Length; i++)
        {
            if (encryptBytes[i] == c)
            {
                return (byte)i;
            }
        }
        Debug.LogError("Encrypted Byte not found!");
        return 0;
    }
}
