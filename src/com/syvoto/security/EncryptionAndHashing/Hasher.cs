/*
 * Turns a string into the lowercase hexadecimal MD5 digest of its Encoding.Default bytes, which
 * vary by runtime. The 16-byte digest becomes 32 characters, e.g. byte 10 as "0a".
 */
namespace com.syvoto.security.EncryptionAndHashing
{
    public class Hasher
    {
        public static string GetHash(string input)
        {
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] Hash = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(input));
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < Hash.Length; i++)
            {
                sb.Append(Hash[i].ToString("x2"));
            }
            return sb.ToString();
        }

        
    }
}
