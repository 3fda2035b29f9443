/*
 * Checks that PlayerPrefManager reads back exactly the value it stored, keeps it in PlayerPrefs in
 * a different form, and gives an empty string when the stored text is not valid Base64.
 */
using UnityEngine;
using Xunit;

public class HiscoreStoreTests
{
    [Fact]
    public void AHiscoreIsKeptEncryptedAndReadBack()
    {
        using (new Game())
        {
            var store = new GameObject("Store").AddComponent<PlayerPrefManager>();
            store.SetString("GOAWAY", "57");
            Assert.Equal("57", store.GetString("GOAWAY"));
            Assert.NotEqual("57", PlayerPrefs.GetString("GOAWAY"));
            Assert.Equal(24, PlayerPrefs.GetString("GOAWAY").Length);

            PlayerPrefs.SetString("GOAWAY", "not Base64!");
            Assert.Equal("", store.GetString("GOAWAY"));
        }
    }
}
