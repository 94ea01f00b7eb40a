/// <summary>
/// Keeps named float and int values in two hashtables only as Base64 text made by Encrypt, so every
/// write formats and encrypts and every read decrypts and parses. SetFloat and SetInt are the
/// writers. The AddTo methods read the current value through Decrypt and write the sum back through
/// the setters, and the Get methods return 0 for unknown names. Numbers are formatted and parsed
/// with the invariant culture, so 1.5 round-trips as "1.5" on any locale. One instance survives
/// scene loads as the static instance, and later copies remove themselves in Awake.
/// </summary>
[System.Serializable]
public class Protected : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Keys are value names and values are encrypted strings, never raw numbers; a missing key
	/// reads as null from the Hashtable indexer.
	/// </summary>
	public System.Collections.Hashtable hashFloats = new System.Collections.Hashtable();
	public System.Collections.Hashtable hashInts = new System.Collections.Hashtable();
	
	public static Protected instance;
	public void Awake()
	{
		// A second Protected destroys its whole GameObject, not just the component, so the first
		// instance and its stored values stay in use.
		if(instance != null) UnityEngine.Object.Destroy(this.gameObject);
		else
		{
			instance = this;
			// DontDestroyOnLoad works on root objects, so the object is detached from any parent
			// first.
			transform.parent = null;
			UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
		}
	}
	
	/// <summary>
	/// Example: with "score" holding 1.5, AddToFloat("score", 2.5) decrypts "1.5", parses 1.5, then
	/// stores and returns 4; with no entry it just stores 2.5.
	/// </summary>
	public float AddToFloat(string name, float value)
	{
		if(hashFloats[name] == null)
			return SetFloat(name, value);
		else
		{
			string e = Decrypt((string)hashFloats[name]);
			float f = float.Parse(e, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			return SetFloat(name, f+value);
		}
	}
	public float SetFloat(string name, float value)
	{
		hashFloats[name] = Encrypt(value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
		return value;
	}
	public float GetFloat(string name)
	{
		string s = (string)hashFloats[name];
		if(s != null) return float.Parse(Decrypt(s), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
		// Unknown names read as 0, which matches AddTo treating a missing entry as a starting
		// value of zero.
		return 0;
	}
	
	public int AddToInt(string name, int value)
	{
		if(hashInts[name] == null)
			return SetInt(name, value);
		else
		{
			string e = Decrypt((string)hashInts[name]);
			int f = int.Parse(e, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			// checked makes a sum past int.MaxValue throw OverflowException before SetInt runs, so
			// the stored value stays as it was.
			return SetInt(name, checked(f+value));
		}
	}
	public int SetInt(string name, int value)
	{
		hashInts[name] = Encrypt(value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
		return value;
	}
	public int GetInt(string name)
	{
		string s = (string)hashInts[name];
		if(s != null) return int.Parse(Decrypt(s), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
		return 0;
	}
	
	// encryption key and initialization vector
	private static string initializationVector = "PLACEHOLDER_IV16";
	private static string encryptionKey = "PLACEHOLDER_KEY_0123456789ABCDEF";
	
	/// <summary>
	/// Takes the text as UTF-16 bytes, encrypts it with Rijndael using the fixed key and IV, pads
	/// with zeros to the block size, and returns Base64; null or empty input returns an empty
	/// string.
	/// </summary>
	public static string Encrypt(string data)
	{
		if(string.IsNullOrEmpty(data)) return string.Empty;
		
		System.Security.Cryptography.Rijndael rijndael = System.Security.Cryptography.Rijndael.Create();
		rijndael.Padding = System.Security.Cryptography.PaddingMode.Zeros;
		
		// The ASCII bytes of these strings become the IV and key, so their lengths must be sizes
		// Rijndael accepts.
		rijndael.IV = System.Text.Encoding.ASCII.GetBytes(initializationVector);
		rijndael.Key = System.Text.Encoding.ASCII.GetBytes(encryptionKey);
		
		byte[] dataBytes = System.Text.Encoding.Unicode.GetBytes(data);
		System.IO.MemoryStream ms = new System.IO.MemoryStream();
		
		System.Security.Cryptography.CryptoStream csEncrypt = new System.Security.Cryptography.CryptoStream(ms, rijndael.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
		csEncrypt.Write(dataBytes, 0, dataBytes.Length);
		// FlushFinalBlock pads and writes the last block, so ms.ToArray is read only after it to
		// get the complete output.
		csEncrypt.FlushFinalBlock();
		csEncrypt.Close();
		
		byte[] encrypted = ms.ToArray();
		ms.Close();
		
		return System.Convert.ToBase64String(encrypted);
	}
	/// <summary>
	/// Reverses Encrypt by decoding Base64, decrypting with the same key and IV, and reading
	/// UTF-16; input under 8 bytes after decoding throws ArgumentException, and bad Base64 throws
	/// FormatException from Convert.
	/// </summary>
	public static string Decrypt(string data)
	{
		if(string.IsNullOrEmpty(data)) return string.Empty;
		
		var dataBytes = System.Convert.FromBase64String(data);
		if(dataBytes.Length < 8) throw new System.ArgumentException("Invalid input data");
		
		System.Security.Cryptography.Rijndael rijndael = System.Security.Cryptography.Rijndael.Create();
		rijndael.Padding = System.Security.Cryptography.PaddingMode.Zeros;
		
		rijndael.IV = System.Text.Encoding.ASCII.GetBytes(initializationVector);
		rijndael.Key = System.Text.Encoding.ASCII.GetBytes(encryptionKey);
		
		var ms = new System.IO.MemoryStream();
		
		System.Security.Cryptography.CryptoStream csDecrypt = new System.Security.Cryptography.CryptoStream(ms, rijndael.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
		csDecrypt.Write(dataBytes, 0, dataBytes.Length);
		csDecrypt.FlushFinalBlock();
		csDecrypt.Close();
		
		byte[] plainText = ms.ToArray();
		ms.Close();
		
		return System.Text.Encoding.Unicode.GetString(plainText);
	}
}
