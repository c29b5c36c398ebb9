/*
 * Writes an object graph to a file with BinaryFormatter and reads it back, either as plain bytes
 * or through a DES CryptoStream built from the key and IV passed to the constructor. A file
 * written by the encrypted writer reads back only with the same key and IV. Failures surface
 * differently: the plain writer logs and rethrows, both readers return null, and the encrypted
 * writer returns false.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

namespace SerializationClassLibrary
{
    public class ClassObjectSerialization
    {
        private byte[] _DESKey = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
        private byte[] _DESInitializationVector = new byte[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };

        /// <summary>
        /// Stores the caller's arrays by reference, so later changes to them affect every following
        /// encrypt or decrypt call.
        /// </summary>
        public ClassObjectSerialization(Byte[] DESKey, Byte[] DESInitializationVector)
        {
            _DESKey = DESKey;
            _DESInitializationVector = DESInitializationVector;
        }

        public void SerializeObjectToFile(string FileName, Object Item)
        {
            BinaryFormatter BF = new BinaryFormatter();
            // FileMode.Create truncates any existing file, so a failed Serialize still leaves a
            // partial or empty file behind.
            FileStream FS = new FileStream(FileName, FileMode.Create);
            try
            {
                BF.Serialize(FS, Item);
            }
            catch (Exception Exp)
            {
                System.Console.WriteLine("Failed to serialize. Reason: " + Exp.Message);
                // A bare throw keeps the original stack trace for the caller after logging.
                throw;
            }
            finally
            {
                FS.Close();
            }
        }

        public Object DeserializeObjectFromFile(string FileName)
        {
            // The file is opened outside the try, so a missing or locked file throws here instead
            // of returning null.
            FileStream FS = new FileStream(FileName, FileMode.Open);
            Object Retval = new Object();
            try
            {
                BinaryFormatter BF = new BinaryFormatter();
                Retval = BF.Deserialize(FS);
                return Retval;
            }
            catch (Exception)
            {
                // Any failure, including corrupt data, yields null, which the caller cannot tell
                // apart from a stored null.
                return null;
            }
            finally
            {
                FS.Close();
            }
        }

        public Boolean SerializeDESObjectToFile(string FileName, Object Item)
        {
            try
            {
                using (DESCryptoServiceProvider DES = new DESCryptoServiceProvider())
                {
                    using (FileStream FS = new FileStream(FileName, FileMode.Create))
                    {
                        // Disposing the CryptoStream writes the final padded block, and the
                        // nesting makes that happen before the FileStream closes.
                        using (CryptoStream CS = new CryptoStream(FS, DES.CreateEncryptor(_DESKey, _DESInitializationVector), CryptoStreamMode.Write))
                        {
                            BinaryFormatter BF = new BinaryFormatter();
                            BF.Serialize(CS, Item);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Every failure, from file access to serialization, collapses into false with no
                // detail.
                return false;
            }
            return true;
        }

        public Object DeserializeDESObjectFromFile(String FileName)
        {
            Object Retval = new Object();
            try
            {
                using (DESCryptoServiceProvider DES = new DESCryptoServiceProvider())
                {
                    using (FileStream FS = new FileStream(FileName, FileMode.Open))
                    {
                        // A mismatched key or IV usually shows up as a padding or format
                        // exception, which the catch turns into null.
                        using (CryptoStream CS = new CryptoStream(FS, DES.CreateDecryptor(_DESKey, _DESInitializationVector), CryptoStreamMode.Read))
                        {
                            BinaryFormatter BF = new BinaryFormatter();
                            Retval = BF.Deserialize(CS);
                        }
                    }
                }
                return Retval;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
