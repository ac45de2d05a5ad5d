/*
 * Defines the license key record (key string, owner, product) and the code that finds, loads and
 * checks it. LicenseKeyFile builds a list of candidate directories: the executing assembly's
 * folder, the web application's Bin and App_Data, a registry install directory, and a Program
 * Files subfolder. It searches them in that order for a fixed file name and deserializes each file
 * it finds with XmlSerializer. It keeps the first record whose key equals
 * Sha1Helper.GenerateLicenseKey of the owner's email. An accepted record has its values copied
 * into LicenseKeyFile's fields and sets KeyIsValid. A record can also be supplied directly through
 * SetLicenseKeyValues.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace BraneLia.CimLib.Common
{
    /// <summary>
    /// Public fields and a parameterless constructor let XmlSerializer read and write this type as
    /// part of a LicenseKey.
    /// </summary>
    public class LicensedOwner
    {
        public string name;
        public string email;

        public LicensedOwner() 
        {
            this.name = string.Empty;
            this.email = string.Empty;
        }

        public LicensedOwner(string name, string email) 
        {
            this.name = name;
            this.email = email;
        }
    }



    /// <summary>
    /// Serialized as a nested element of LicenseKey like LicensedOwner; only the owner's email
    /// takes part in validation, the product values are just copied out.
    /// </summary>
    public class LicensedProduct
    {
        public string name;
        public string version;
        public string fileVersion;

        public LicensedProduct() 
        {
            this.name = string.Empty;
            this.version = string.Empty;
            this.fileVersion = string.Empty;
        }

        public LicensedProduct(string name, string version, string fileVersion) 
        {
            this.name = name;
            this.version = version;
            this.fileVersion = fileVersion;
        }
    }



    /// <summary>
    /// Root type of the license file; the license string must equal the key generated from
    /// licensedOwner.email for the record to be accepted.
    /// </summary>
    public class LicenseKey
    {
        public string license;
        public LicensedOwner licensedOwner;
        public LicensedProduct licensedProduct;

        public LicenseKey() 
        {
            this.license = string.Empty;
            this.licensedOwner = new LicensedOwner();
            this.licensedProduct = new LicensedProduct();
        }

        public LicenseKey(string license, LicensedOwner licensedOwner, LicensedProduct licensedProduct) 
        {
            this.license = license;
            this.licensedOwner = licensedOwner;
            this.licensedProduct = licensedProduct;
        }

        /// <summary>
        /// Builds the nested owner and product objects from flat strings, as SetLicenseKeyValues
        /// needs.
        /// </summary>
        public LicenseKey(
            string license,
            string ownerName,
            string ownerEmail,
            string productName,
            string productVersion,
            string productFileVersion)
            : this(license, new LicensedOwner(ownerName, ownerEmail), new LicensedProduct(productName, productVersion, productFileVersion))
        {
        }
    }


    internal class LicenseKeyFile
    {
        #region Constructors
        /// <summary>
        /// All strings start empty, so the properties return "" rather than null before a key is
        /// accepted.
        /// </summary>
        public LicenseKeyFile()
        {
            traceConfig = TraceHelper.ConfigureTrace( "LicenseKey", "CimLib License Key Tracing" );
            keyIsValid = false;
            licenseFilePath = string.Empty;
            loadedButNotValidatedPath = string.Empty;
            licenseKey = string.Empty;
            ownerName = string.Empty;
            ownerEmail = string.Empty;
            productName = string.Empty;
            productVersion = string.Empty;
            productFileVersion = string.Empty;
        }
        #endregion


        #region Properties - Internal
        internal string LicenseKeyFilePath
        {
            get { return licenseFilePath; }
        }


        internal bool KeyIsValid
        {
            get { return keyIsValid; }
            // The setter lets callers change validity directly, apart from the checks in this
            // class.
            set { keyIsValid = value; }
        }


        internal string LicenseKey
        {
            get { return licenseKey; }
        }


        internal string OwnerName
        {
            get { return ownerName; }
        }


        internal string OwnerEmail
        {
            get { return ownerEmail; }
        }


        internal string ProductName
        {
            get { return productName; }
            set { productName = value; }
        }


        internal string ProductVersion
        {
            get { return productVersion; }
        }


        internal string ProductFileVersion
        {
            get { return productFileVersion; }
        }
        #endregion


        #region Public Methods
        public bool FindAndLoadLicenseKeyFile( System.Diagnostics.TraceSwitch globalConfig )
        {
            // Runs before the first trace call so that a globally enabled trace level also enables
            // this class's messages.
            UpdateTraceConfigFromGlobal( globalConfig );
            TraceHelper.WriteLine( traceConfig, TraceLevel.Verbose, "ENTER LicenseKeyFile.FindAndLoadLicenseKeyFile()" );

            bool returnValue = false;
            List<string> locations = GetPossibleFileLocations();

            // With no candidate directories the method returns false and leaves every field
            // untouched.
            if ( locations != null && locations.Count > 0 )
            {
                returnValue = LoadLicenseKeyFileFromList( locations );
            }

            // Recalculate its validity
            if ( returnValue )
            {
                // Recomputes the key from the stored email and compares it case-sensitively;
                // keyIsValid was already set during the search by ValidateLicenseKey's
                // case-insensitive check.
                string calculatedLicense = Sha1Helper.GenerateLicenseKey( ownerEmail );
                if ( string.Compare( calculatedLicense, licenseKey, false ) == 0 )
                {
                    keyIsValid = true;
                }
            }

            TraceHelper.WriteLine( traceConfig, 
                TraceLevel.Verbose, 
                string.Format( "EXIT LicenseKeyFile.FindAndLoadLicenseKeyFile(return = {0})", returnValue.ToString() ) );
            return returnValue;
        }


        internal bool LoadLicenseKeyFileFromPath( string path, System.Diagnostics.TraceSwitch globalConfig )
        {
            UpdateTraceConfigFromGlobal( globalConfig );
            TraceHelper.WriteLine( traceConfig, TraceLevel.Verbose, "ENTER LicenseKeyFile.FindAndLoadLicenseKeyFile()" );

            bool returnValue = false;
            // Loads exactly the given file with no directory search; a missing directory or file
            // returns false.
            LicenseKey licenseKey = LoadLicenseKeyFile( Path.GetDirectoryName( path ), Path.GetFileName(path) );
            if ( licenseKey != null )
            {
                returnValue = ValidateLicenseKey( path, licenseKey );
            }

            TraceHelper.WriteLine( traceConfig,
                TraceLevel.Verbose,
                string.Format( "EXIT LicenseKeyFile.FindAndLoadLicenseKeyFile(return = {0})", returnValue.ToString() ) );

            return returnValue;
        }


        internal bool SetLicenseKeyValues(string licenseKey, string ownerName, string ownerEmail, string productName, string productVersion, string fileVersion)
        {
            LicenseKey lk = new LicenseKey( licenseKey, ownerName, ownerEmail, productName, productVersion, fileVersion );
            // Passing no path leaves LicenseKeyFilePath empty for keys supplied in code.
            return ValidateLicenseKey( null, lk );
        }

        #endregion


        #region Private Methods
        /// <summary>
        /// get a list of all possible locations for a license key file
        /// </summary>
        private List<string> GetPossibleFileLocations()
        {
            TraceHelper.WriteLine( traceConfig, TraceLevel.Verbose, "ENTER LicenseKeyFile.GetPossibleFileLocations()" );
            List<string> defaultLocations = new List<string>();

            // (A.) Get the Server Assembly Directory
            Assembly serverAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            // Assemblies loaded from the global assembly cache are skipped, since their Location
            // points into the cache.
            if ( serverAssembly != null && !serverAssembly.GlobalAssemblyCache )
            {
                defaultLocations.Add( Path.GetDirectoryName( serverAssembly.Location ) );
            }

            // (B.) Get the HttpServer Directory - /Bin and /App_Data
            if ( HttpContext.Current != null )
            {
                // (1.) Get the server Bin directory
                string candidateString = HttpContext.Current.Server.MapPath( "~/Bin" );
                // MapPath is reached only when there is a current HTTP context, i.e. inside an
                // ASP.NET request.
                if ( !string.IsNullOrEmpty( candidateString ) )
                {
                    defaultLocations.Add( candidateString.ToLower() );
                }

                // (2.) Get the Server App_Data directory
                candidateString = HttpContext.Current.Server.MapPath( "~/App_Data" );
                if ( !string.IsNullOrEmpty( candidateString ) )
                {
                    defaultLocations.Add( candidateString.ToLower() );
                }
            }

            // (C.) Get the registry key InstallDir
            RegistryKey cimLibKey = Registry.LocalMachine.OpenSubKey( CimLibRegistryKey );
            // Only a string-typed InstallDir value is used; other value kinds are ignored.
            if ( cimLibKey != null && 
                 RegistryValueKind.String == cimLibKey.GetValueKind( CimLibRegistryInstallDirValue ) )
            {
                string installDir = (string)cimLibKey.GetValue( CimLibRegistryInstallDirValue );
                if ( !string.IsNullOrEmpty( installDir ) )
                {
                    defaultLocations.Add( installDir.ToLower() );
                }
            }

            
            // (D.) Check to see if the default installation directory is a candidate
            string programFolder = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            // ProgramFiles(x86) is set on 64-bit Windows; otherwise the normal Program Files
            // folder is used.
            if (string.IsNullOrEmpty(programFolder))
            {
              programFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            }
            if (!string.IsNullOrEmpty(programFolder))
            {
                string cimInstallDirCandidate = Path.Combine(programFolder, CimLibProgramFiles);
                // Only this candidate is checked for duplicates, since it may equal the registry
                // install directory added above.
                if (!defaultLocations.Contains(cimInstallDirCandidate.ToLower()))
                {
                    defaultLocations.Add(cimInstallDirCandidate.ToLower());
                }
            }

            TraceHelper.WriteLine( traceConfig, TraceLevel.Verbose, string.Format( "EXIT LicenseKeyFile.GetPossibleFileLocations(return = {0})", defaultLocations.ToString() ) );
            // Order matters: LoadLicenseKeyFileFromList stops at the first valid key, so earlier
            // entries take precedence.
            return defaultLocations;
        }


        /// <summary>
        /// Load a license key file from a list of paths
        /// </summary>
        /// <param name="locations">The directories to search.</param>
        /// <returns>True if a valid license key file was loaded.</returns>
        private bool LoadLicenseKeyFileFromList( List<string> locations )
        {
            TraceHelper.WriteLine( traceConfig, TraceLevel.Verbose, "ENTER LicenseKeyFile.LoadLicenseKeyFileFromList()" );
            bool returnValue = false;

            foreach ( string location in locations )
            {
                // A file that loads but fails validation does not end the search; the next
                // location is tried.
                LicenseKey lc = LoadLicenseKeyFile( location, DefaultLicenseKeyFileName );
                if ( lc != null )
                {
                    // The full path is recorded so LicenseKeyFilePath reports where the accepted
                    // key came from.
                    if ( ValidateLicenseKey( Path.GetFullPath( Path.Combine( location, DefaultLicenseKeyFileName ) ), lc ) )
                    {
                        returnValue = true;
                        break;
                    }
                }
            }

            TraceHelper.WriteLine( traceConfig, TraceLevel.Verbose, string.Format( "EXIT LicenseKeyFile.LoadLicenseKeyFileFromList(return = {0})", returnValue.ToString() ) );
            return returnValue;
        }


        /// <summary>
        /// Load a license file at the given location.
        /// </summary>
        /// <param name="location">The directory holding the file.</param>
        /// <param name="filename">The name of the file.</param>
        /// <returns>The loaded license key, or null.</returns>
        private LicenseKey LoadLicenseKeyFile( string location, string filename )
        {
            LicenseKey lc = null;
            TraceHelper.WriteLine( traceConfig, TraceLevel.Verbose, string.Format( "Checking if '{0}' exists", location ) );
            // A missing directory or file returns null without an exception.
            if ( Directory.Exists( location ) )
            {
                TraceHelper.WriteLine( traceConfig, TraceLevel.Verbose, string.Format( "Looking for LicenseKey file in '{0}'", location ) );
                string path = Path.Combine( location, filename );

                if ( File.Exists( path ) )
                {
                    TraceHelper.WriteLine( traceConfig, TraceLevel.Verbose, string.Format( "'{0}' exists, now loading.", location ) );
                    // Exceptions from opening the file, such as access denied, are raised outside
                    // the try and reach the caller; only deserialization errors are caught and
                    // traced.
                    using ( FileStream fs = File.Open( path, FileMode.Open, FileAccess.Read ) )
                    {
                        TraceHelper.WriteLine( traceConfig, TraceLevel.Verbose, string.Format( "ENTER LicenseKeyFile.LoadFromFile(path='{0}')", path ) );
                        try
                        {
                            lc = DeserializeFromStream( fs );
                        }
                        catch ( System.Exception exc )
                        {
                            TraceHelper.WriteLine( traceConfig, TraceLevel.Error, string.Format( "Exception {0} from LicenseKeyFile.LoadFromFile.  Message: {1}", exc.GetType().Name, exc.Message ) );
                        }
                    }

                    if ( lc != null )
                    {
                        TraceHelper.WriteLine( traceConfig, TraceLevel.Verbose, string.Format( "...Loaded LicenseKey File from '{0}'", path ) );
                    }
                }
            }

            return lc;
        }


        private void UpdateTraceConfigFromGlobal( System.Diagnostics.TraceSwitch globalConfig )
        {
            // Only a local switch that is Off takes the global level; a level already set locally
            // is kept.
            if ( traceConfig != null && traceConfig.Level == TraceLevel.Off && globalConfig.Level != TraceLevel.Off)
            {
                traceConfig.Level = globalConfig.Level;
            }
        }


        /// <summary>
        /// Returns true and fills every field from licenseKey only when the generated key matches;
        /// on a mismatch nothing changes and an earlier valid state is kept.
        /// </summary>
        private bool ValidateLicenseKey( string path, LicenseKey licenseKey )
        {
            // Calculate the correct LicenseKey
            // Then compare it to the one that is currently stored
            bool returnValue = false;
            string calculatedLicense = Sha1Helper.GenerateLicenseKey( licenseKey.licensedOwner.email );

            // The comparison ignores case, so "abcd-..." and "ABCD-..." both match.
            if ( string.Compare( calculatedLicense, licenseKey.license, true ) == 0 )
            {
                returnValue = true;
                keyIsValid = true;
                if ( !string.IsNullOrEmpty( path ) )
                {
                    // Path.GetFullPath resolves relative paths against the current directory.
                    licenseFilePath = Path.GetFullPath( path );
                }
                else
                {
                    licenseFilePath = string.Empty;
                }

                this.licenseKey = licenseKey.license;
                productFileVersion = licenseKey.licensedProduct.fileVersion;
                productVersion = licenseKey.licensedProduct.version; 
                productName = licenseKey.licensedProduct.name; 
                ownerName = licenseKey.licensedOwner.name; 
                ownerEmail = licenseKey.licensedOwner.email; 
            }

            return returnValue;
        }


        /// <summary>
        /// Read the license key XML from the stream provided.
        /// </summary>
        /// <param name="licenseStream">The stream holding the license key XML.</param>
        /// <returns>The license key, or null if it could not be read.</returns>
        private LicenseKey DeserializeFromStream( Stream licenseStream )
        {
            TraceHelper.WriteLine( traceConfig, TraceLevel.Verbose, "ENTER LicenseKeyFile.DeserializeFromStream" );
            XmlSerializer metaDataSerializer = null;
            LicenseKey lc = null;
            try
            {
                // The second argument sets the XML default namespace the file's elements must use.
                metaDataSerializer = new XmlSerializer( typeof( LicenseKey ), LicenseKeySchemaPath );
            }
            catch ( System.Exception exc )
            {
                TraceHelper.WriteLine( traceConfig, TraceLevel.Error, string.Format( "Exception {0} from XmlSerializer serializer = new XmlSerializer(typeof(LicenseKey), LicenseKeyFile.LicenseKeySchemaPath); : {1}", exc.GetType().Name, exc.Message ) );
            }

            try
            {
                // If the serializer could not be created above, this call throws and the catch
                // below returns null as well.
                lc = (LicenseKey)metaDataSerializer.Deserialize( licenseStream );
            }
            catch ( System.Exception exc )
            {
                TraceHelper.WriteLine( traceConfig, TraceLevel.Error, string.Format( "Exception {0} from LicenseKey licenseKey = (LicenseKey)serializer.Deserialize(licenseStream); : {1}", exc.GetType().Name, exc.Message ) );
                lc = null;
            }

            TraceHelper.WriteLine( traceConfig, TraceLevel.Verbose, "EXIT LicenseKeyFile.DeserializeFromStream" );
            return lc;
        }


        /// <summary>
        /// Writes licenseKey as UTF-8, indented XML in the same namespace DeserializeFromStream
        /// reads; a null stream returns false.
        /// </summary>
        public static bool SerializeToStream( LicenseKey licenseKey, Stream licenseStream )
        {
            bool returnValue = false;

            if ( licenseStream != null )
            {
                XmlSerializer serializer = new XmlSerializer( licenseKey.GetType(), LicenseKeySchemaPath );
                XmlWriterSettings settings = new XmlWriterSettings();
                // CloseOutput false leaves the caller's stream open after the writer is disposed.
                settings.CloseOutput = false;
                settings.Encoding = Encoding.UTF8;
                settings.Indent = true;
                using ( System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create( licenseStream, settings ) )
                {
                    serializer.Serialize( writer, licenseKey );
                    returnValue = true;
                }
            }

            return returnValue;
        }
        #endregion

        #region Private Variables

        private string licenseFilePath;
        private string loadedButNotValidatedPath;

        // Properties of the LicenseKeyFile itself
        private bool keyIsValid;

        // Properties found in the license file
        private string licenseKey;
        private string ownerName;
        private string ownerEmail;
        private string productName;
        private string productVersion;
        private string productFileVersion;

        /// <summary>
        /// Tracing switch
        /// </summary>
        private System.Diagnostics.TraceSwitch traceConfig;

        /// <summary>
        /// The default license key file name
        /// </summary>
        private const string DefaultLicenseKeyFileName = "CimLib.lic";

        /// <summary>
        /// The licensekey schema url
        /// </summary>
        private const string LicenseKeySchemaPath = @"http://schema.vendor.example/200709/LicenseKey";

        /// <summary>
        /// The CimLib directory under Program Files
        /// </summary>
        private const string CimLibProgramFiles = @"IT DevWorks\CimLib";

        // The name of the CimLib registry key
        private const string CimLibRegistryKey = @"Software\BraneLia\CimLib";
        private const string CimLibRegistryInstallDirValue = "InstallDir";
        #endregion
    }



    /// <summary>
    /// Turns strings into SHA-1 digests and derives license keys from them.
    /// </summary>
    internal static class Sha1Helper
    {
        public static string GetSHA1Hash(string value)
        {
            byte[] computedHash = GetSHA1HashBytes(value);
            string returnValue = BitConverter.ToString(computedHash);
            // BitConverter gives "AB-CD-..." and the dashes become spaces, e.g. "AB CD EF ...".
            return returnValue.Replace("-", " ");
        }


        // Gets the hash of the input string, XOR's it with the hash of a mask
        // then calculates the license key from that result
        public static string GenerateLicenseKey(string value)
        {
            // A single value is treated as a one-element array, so both overloads give the same
            // key for the same text.
            return GenerateLicenseKey( new string[] { value } );
        }


        public static string GenerateLicenseKey(string[] values)
        {
            StringBuilder candidate = new StringBuilder();

            foreach ( string value in values )
            {
                // Values are joined with no separator, so {"ab","c"} and {"a","bc"} produce the
                // same key.
                candidate.Append( value );
            }

            StringBuilder licenseKey = new StringBuilder();
            {
                byte[] computedHash = GetSHA1HashBytes(candidate.ToString());
                byte[] maskHash = GetSHA1HashBytes(LicenseKeyMask);
                // Both digests are SHA-1 and 20 bytes long, so every byte of the value's digest is
                // combined with the mask digest.
                for (int i = 0; i < computedHash.Length && i < maskHash.Length; i++)
                {
                    computedHash[i] ^= maskHash[i];
                }

                int hashCount = 0;
                foreach (byte computedHashByte in computedHash)
                {
                    hashCount++;
                    // Each byte keeps its low five bits as an index into the 32-character table,
                    // e.g. 0xC7 = 199 and 199 % 32 = 7 gives '7'.
                    int licenseChar = computedHashByte % 32;
                    licenseKey.Append(LicenseKeyChars[licenseChar]);
                    // A dash follows characters 4, 8, 12 and 16 but not the 20th, giving five
                    // groups of four: 24 characters such as "XXXX-XXXX-XXXX-XXXX-XXXX".
                    if (hashCount % 4 == 0 && hashCount < 20 )
                    {
                        licenseKey.Append( "-" );
                    }
                }
            }

            return licenseKey.ToString();
        }


        private static byte[] GetSHA1HashBytes(string value)
        {
            // Each char is cast to a byte, keeping only its low 8 bits; characters above U+00FF
            // lose their high byte before hashing.
            char[] characters = value.ToCharArray();
            byte[] bytes = new byte[characters.Length];
            int index = 0;
            foreach (char c in characters)
            {
                bytes[index++] = (byte)c;
            }
            return GetSHA1HashBytes(bytes);
        }


        private static byte[] GetSHA1HashBytes(byte[] bytesToHash)
        {
            byte[] computedHash = null;
            System.Security.Cryptography.SHA1CryptoServiceProvider sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            try
            {
                // On failure the error goes to the console and null is returned to the caller.
                computedHash = sha1.ComputeHash(bytesToHash);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: {0}", e.Message);
            }
            return computedHash;
        }

        // Placeholder mask bytes
        private static readonly byte[] LicenseKeyMask = { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07 };
        /// <summary>
        /// Exactly 32 entries, so every index from the % 32 above is valid.
        /// </summary>
        private static readonly char[] LicenseKeyChars = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'J', 'K', 'L', 'M', 'N', 'P', 'Q', 'R', 'T', 'U', 'V', 'W', 'X', 'Y' };
    }

}
