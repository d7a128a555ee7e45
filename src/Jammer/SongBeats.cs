/*
 * Loads a song's beat records from Unity Resources text assets, one JSON list per instrument,
 * using Json.NET. Load builds the path songs/<folder>/<track> for drums, guitar, bass and keyboard
 * in turn. Each track loads independently. A missing asset logs an error and leaves that list as
 * it was, while the remaining tracks still load.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

namespace Jammer
{
    public class SongBeats
    {
        public List<BeatRecord> Drums;
        public List<BeatRecord> Guitar;
        public List<BeatRecord> Bass;
        public List<BeatRecord> Keyboard;
        public void Load(string folder)
        {
            string fileName;
            string trackName;
            TextAsset asset;

            // load drums
            trackName = "drums";
            // Resources paths are relative to a Resources folder and have no file extension, so
            // folder "intro" gives "songs/intro/drums".
            fileName = string.Format("songs/{0}/{1}", folder, trackName);
            asset = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
            if (asset != null)
            {
                // This replaces the list outright. Malformed JSON makes DeserializeObject throw,
                // so the tracks after this one are then not loaded.
                Drums = JsonConvert.DeserializeObject<List<BeatRecord>>(asset.text);
            }
            else
            {
                Debug.LogError(string.Format("SongBeats.Load(folder: {0}) resource {1} failed", folder, fileName));
            }

            // load guitar
            trackName = "guitar";
            fileName = string.Format("songs/{0}/{1}", folder, trackName);
            asset = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
            if (asset != null)
            {
                Guitar = JsonConvert.DeserializeObject<List<BeatRecord>>(asset.text);
            }
            else
            {
                Debug.LogError(string.Format("SongBeats.Load(folder: {0}) resource {1} failed", folder, fileName));
            }

            // load bass
            trackName = "bass";
            fileName = string.Format("songs/{0}/{1}", folder, trackName);
            asset = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
            if (asset != null)
            {
                Bass = JsonConvert.DeserializeObject<List<BeatRecord>>(asset.text);
            }
            else
            {
                Debug.LogError(string.Format("SongBeats.Load(folder: {0}) resource {1} failed", folder, fileName));
            }

            // load keyboard
            trackName = "keyboard";
            fileName = string.Format("songs/{0}/{1}", folder, trackName);
            asset = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
            if (asset != null)
            {
                Keyboard = JsonConvert.DeserializeObject<List<BeatRecord>>(asset.text);
            }
            else
            {
                Debug.LogError(string.Format("SongBeats.Load(folder: {0}) resource {1} failed", folder, fileName));
            }
        }
    }
}
