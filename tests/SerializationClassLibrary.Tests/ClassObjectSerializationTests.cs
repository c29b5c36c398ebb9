/*
 * Round-trip tests for ClassObjectSerialization: plain and DES saves must load back equal arrays,
 * and failures must surface as an exception (plain save), false (DES save) or null (loads). Each
 * test runs against its own temporary file.
 */
using System;
using System.IO;
using SerializationClassLibrary;
using Xunit;

public class ClassObjectSerializationTests
{
    private static readonly Byte[] Key = { 1, 2, 3, 4, 5, 6, 7, 8 };
    private static readonly Byte[] IV = { 8, 7, 6, 5, 4, 3, 2, 1 };
    /// <summary>
    /// xUnit builds a fresh instance per test, but every instance shares the same eight-byte key
    /// and IV.
    /// </summary>
    private readonly ClassObjectSerialization Serializer = new ClassObjectSerialization(Key, IV);

    private class NotSerializable
    {
    }

    private static void WithFile(Action<String> Body)
    {
        // A GUID name keeps tests from sharing a file, and the finally deletes it even when an
        // assertion throws.
        String FileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");
        try
        {
            Body(FileName);
        }
        finally
        {
            File.Delete(FileName);
        }
    }

    [Fact]
    public void PlainSaveAndLoad()
    {
        WithFile(FileName =>
        {
            String[] Item = { "alpha", "beta" };
            Serializer.SerializeObjectToFile(FileName, Item);
            Assert.Equal(Item, Serializer.DeserializeObjectFromFile(FileName));
            Assert.ThrowsAny<Exception>(() => Serializer.SerializeObjectToFile(FileName, new NotSerializable()));
        });
    }

    [Fact]
    public void EncryptedSaveAndLoad()
    {
        WithFile(FileName =>
        {
            String[] Item = { "alpha", "beta" };
            Assert.True(Serializer.SerializeDESObjectToFile(FileName, Item));
            Assert.Equal(Item, Serializer.DeserializeDESObjectFromFile(FileName));
            // Encrypted bytes read through the plain loader give null instead of an exception.
            Assert.Null(Serializer.DeserializeObjectFromFile(FileName));
        });
    }

    [Fact]
    public void ErrorPaths()
    {
        WithFile(FileName =>
        {
            Assert.True(Serializer.SerializeDESObjectToFile(FileName, "secret"));
            ClassObjectSerialization OtherKey = new ClassObjectSerialization(new Byte[] { 9, 9, 9, 9, 9, 9, 9, 9 }, IV);
            // A different key cannot recover the object and also yields null.
            Assert.Null(OtherKey.DeserializeDESObjectFromFile(FileName));
            // Unlike the plain save, the DES save reports a non-serializable object by returning
            // false.
            Assert.False(Serializer.SerializeDESObjectToFile(FileName, new NotSerializable()));
            // Overwriting with text shows that arbitrary non-serialized content loads as null.
            File.WriteAllText(FileName, "not a serialized object");
            Assert.Null(Serializer.DeserializeObjectFromFile(FileName));
        });
    }
}
