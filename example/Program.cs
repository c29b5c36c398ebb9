/*
 * Saves a two-string array to a temporary file and loads it back, first in plain form and then
 * through the DES methods keyed by the constructor's eight-byte arrays, printing each result.
 */
using System;
using System.IO;
using SerializationClassLibrary;

ClassObjectSerialization Serializer = new ClassObjectSerialization(new Byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, new Byte[] { 8, 7, 6, 5, 4, 3, 2, 1 });
String FileName = Path.Combine(Path.GetTempPath(), "example.bin");

Serializer.SerializeObjectToFile(FileName, new String[] { "hello", "world" });
Console.WriteLine("Plain: " + String.Join(" ", (String[])Serializer.DeserializeObjectFromFile(FileName)));

// The DES save returns a Boolean for success rather than throwing, unlike the plain save.
Boolean Saved = Serializer.SerializeDESObjectToFile(FileName, new String[] { "hello", "DES" });
Console.WriteLine("DES saved: " + Saved + ", loaded: " + String.Join(" ", (String[])Serializer.DeserializeDESObjectFromFile(FileName)));
File.Delete(FileName);
