using System;
using System.Text;
using System.Security.Cryptography;

public class Crypt {
    const string securityKey = "SECURITY_KEY_PLACEHOLDER";

	public Crypt () {
	}

    /// <summary>
    /// Encrypt and Decrypt must derive the key and set mode and padding identically, or decryption
    /// fails.
    /// </summary>
    public static string Encrypt(string message) {
        byte[] Results;
        UTF8Encoding UTF8 = new UTF8Encoding();

        //Gera o hash através da senha                      
        MD5CryptoServiceProvider HashProvider = new MD5CryptoServiceProvider();
        // MD5 yields 16 bytes, which TripleDES accepts as a two-part key.
        byte[] TDESKey = HashProvider.ComputeHash(UTF8.GetBytes(securityKey));

        //Configura o algoritmo de criptografia (Triple DES)
        TripleDESCryptoServiceProvider TDESAlgorithm = new TripleDESCryptoServiceProvider();
        TDESAlgorithm.Key = TDESKey;
        TDESAlgorithm.Mode = CipherMode.ECB;
        // With PKCS7 the output is always whole 8-byte blocks. A 5-byte message becomes 8 bytes,
        // or 12 Base64 characters. An empty message still yields one full block.
        TDESAlgorithm.Padding = PaddingMode.PKCS7;

        byte[] DataToEncrypt = UTF8.GetBytes(message);
        try {
            ICryptoTransform Encryptor = TDESAlgorithm.CreateEncryptor();
            {
                Results = Encryptor.TransformFinalBlock(DataToEncrypt, 0, DataToEncrypt.Length);
            }
        } finally {
            // Limpa os recurso utilizad
            TDESAlgorithm.Clear();
            HashProvider.Clear();
        }
        return Convert.ToBase64String(Results);
    } //end of Encrypt

    // Método que descriptografa uma mensagem
    public static string Decrypt(string message) {
        byte[] Results;
        UTF8Encoding UTF8 = new UTF8Encoding();

        //Gera o hash através da senha
        MD5CryptoServiceProvider HashProvider = new MD5CryptoServiceProvider();
        byte[] TDESKey = HashProvider.ComputeHash(UTF8.GetBytes(securityKey));

        //Configura o algoritmo de criptografia (Triple DES)
        TripleDESCryptoServiceProvider TDESAlgorithm = new TripleDESCryptoServiceProvider();
        TDESAlgorithm.Key = TDESKey;
        TDESAlgorithm.Mode = CipherMode.ECB;
        TDESAlgorithm.Padding = PaddingMode.PKCS7;

        // Throws FormatException on invalid Base64. Text not produced by Encrypt usually fails
        // padding in TransformFinalBlock with CryptographicException.
        byte[] DataToDecrypt = Convert.FromBase64String(message);
        try {
            ICryptoTransform Decryptor = TDESAlgorithm.CreateDecryptor();
            {
                Results = Decryptor.TransformFinalBlock(DataToDecrypt, 0, DataToDecrypt.Length);
            }
        } finally {
            // Libera os recursos utilizados
            TDESAlgorithm.Clear();
            HashProvider.Clear();
        }
        return UTF8.GetString(Results);
    } //end of Decrypt
}
