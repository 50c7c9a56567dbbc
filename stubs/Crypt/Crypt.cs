// Stand-in for the string-encryption helper used for the install cookie. Plain: no key, the
// string is returned as it is.
public static class Crypt
{
	public static string Encrypt(string s)
	{
		return s;
	}
}
