/*
 * Checks that the configs requested after login fill XMLResourceConfig and the managers that read
 * from it, that a bad server path is reported as failure, and that AudioManager plays sounds only
 * when on, at the volume saved through Setting. RequestAllConfigs is the step the config tests
 * share: it sets the completion delegate, starts the request, then pumps the game loop until the
 * delegate has reported. TEXAS_SERVER_URL is how a test points requests at another address, and it
 * is set back in a finally block so later tests reach the running server again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace TexasHoldem.Tests
{
    /// <summary>The config files after login and the sounds: through XMLResourceConfig and Audio.</summary>
    public class HttpConfigTests
    {
        /// <summary>
        /// The nullable result separates "not reported yet" (null) from a reported failure (false),
        /// and the wait loop depends on that difference.
        /// </summary>
        static bool? RequestAllConfigs()
        {
            bool? result = null;
            // The delegate is assigned with = rather than added, so it replaces any callback left
            // by an earlier call. It is set before the request starts so that an early completion
            // is not missed.
            Singleton<XMLResourceConfig>.Instance.XMLResourceConfigRequestComplatedDelegate = success => result = success;
            Singleton<XMLResourceConfig>.Instance.RequestAllXMLConfig();
            Game.RunUntil(() => result != null);
            return result;
        }

        [Fact]
        public void ConfigsLoadAndTheirRowsAreFound()
        {
            GameServer.Server server = Game.Server;
            Assert.True(RequestAllConfigs());
            XMLResourceConfig config = Singleton<XMLResourceConfig>.Instance;
            Assert.Equal("Twice the experience\nfor a day", config.FindExpCard(1).desc);
            Assert.Equal(50, config.FindExpressionCard(2).amout);
            Assert.Equal("Gold VIP", config.FindVIPCard(2).name);
            // An id that has no row gives null rather than throwing.
            Assert.Null(config.FindVIPCard(1000));
            Assert.Equal(2, Singleton<VIPManager>.Instance.vipShowList.Count);
            Assert.Equal(3, config.chestTreasureList.Count);
            Assert.Equal("Cake", Singleton<GiftManager>.Instance.GetGift(2).name);
            Assert.Equal(new List<string> { "Fold weak hands early.", "Position matters." }, config.loadingTips);
            // The tips the loader parsed must equal what GameCache keeps under tipsConfigURL, so
            // the load also writes them to that cache.
            Assert.Equal(config.loadingTips, GameCache.GetTips(GameCache.tipsConfigURL));
        }

        [Fact]
        public void MissingConfigFilesGiveFalse()
        {
            string host = "http://127.0.0.1:" + Game.Server.HttpPort;
            // Appending "/missing" to the host puts every config path under a directory the server
            // lacks, so the request completes with false.
            Environment.SetEnvironmentVariable("TEXAS_SERVER_URL", host + "/missing");
            try
            {
                Assert.False(RequestAllConfigs());
            }
            finally
            {
                // Setting the URL back in finally keeps a failed assertion from leaving later
                // tests on the bad path.
                Environment.SetEnvironmentVariable("TEXAS_SERVER_URL", host);
            }
        }

        [Fact]
        public void SoundsPlayOnlyWhenOnAtTheSavedVolume()
        {
            GameServer.Server server = Game.Server;
            AudioManager audio = Singleton<AudioManager>.Instance;
            // The volume is saved before any sound plays, so the new AudioSource takes 0.5, which
            // is checked later.
            Singleton<Setting>.Instance.SettingAudio(0.5f);
            GameObject table = new GameObject("table");
            // With the status Off, the call adds no AudioSource at all, and the next assertion
            // relies on that.
            audio.statu = AudioManager.AudioStatus.Off;
            audio.PlayChipinSound(table, (byte)Config.ChipInType.kChipInTypeFold);
            Assert.Null(table.GetComponent<AudioSource>());
            audio.statu = AudioManager.AudioStatus.On;
            audio.PlayChipinSound(table, (byte)Config.ChipInType.kChipInTypeFold);
            AudioSource source = table.GetComponent<AudioSource>();
            // The clip arrives asynchronously, so its name can only be read once the source is
            // playing.
            Game.RunUntil(() => source.isPlaying);
            Assert.StartsWith("fold", source.clip.name);
            Assert.Equal(0.5f, source.volume);
            GameObject slot = new GameObject("slot");
            // The big-slot background music setting has to be on before PlayBigSlotSound will play
            // the Bg sound.
            GameCache.ModifySetting(GameSettingType.BigSlotBgMusic, true);
            audio.PlayBigSlotSound(slot, BigSlotAudioType.Bg);
            AudioSource music = slot.GetComponent<AudioSource>();
            Game.RunUntil(() => music.isPlaying);
            Assert.StartsWith("slotbgmusic", music.clip.name);
            Assert.True(music.loop);
            // After 1.5 s of engine time, a looping clip must still be attached.
            Engine.Run(1.5f);
            Assert.True(music.clip != null, "a looping clip stays past its length");
            // A volume of 0 mutes sources that already exist, not only new ones. The volume is
            // then set back to 1 so later tests hear sounds.
            Singleton<Setting>.Instance.SettingAudio(0f);
            Assert.True(source.mute && music.mute);
            Singleton<Setting>.Instance.SettingAudio(1f);
            UnityEngine.Object.Destroy(table);
            UnityEngine.Object.Destroy(slot);
        }
    }
}
