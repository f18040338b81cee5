namespace com.syvoto.security.EncryptionAndHashing.Enums
{
    /// <summary>
    /// How passwords are stored. Crux.config's StorageType is lower-cased before parsing, so it
    /// names plain or hashed; the code compares with Encrypted, Hash and Hashed, which all mean
    /// hashed with Hasher.
    /// </summary>
    public enum PasswordStorageType
    {
        plain,
        hashed,
        Hashed = hashed,
        Hash = hashed,
        Encrypted = hashed
    }
}
