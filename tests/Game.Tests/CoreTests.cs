using System.Text;
using CommonLib;
using Xunit;

// The game's own pieces that the jobs rest on, through the first commit's code.
public class CoreTests
{
	static readonly byte[] Key = Encoding.UTF8.GetBytes(SaveDataManager.c_key);
	static readonly byte[] Iv = Encoding.UTF8.GetBytes(SaveDataManager.c_iv);

	[Fact]
	public void CryptoRoundTripsTextAndAnswersBadBase64WithEmpty()
	{
		string text = "{\"name\":\"player\",\"gold\":12345,\"list\":[1,2,3,4,5,6,7,8,9,10]}";
		string enc = Crypto.EncryptRJ(Key, Iv, text);
		Assert.NotEqual(text, enc);
		Assert.Equal(text, Crypto.DecryptRJ(Key, Iv, enc).TrimEnd('\0'));
		Assert.Equal(string.Empty, Crypto.DecryptRJ(Key, Iv, "not base64!"));
	}
}
