/*
 * Holds global game state in static fields: the controlling gamepad, the current and best scores,
 * and the storage device used to keep the high score. Saving is asynchronous: InitDevice starts
 * the storage device selector and keeps its IAsyncResult in result, InitLoad is polled until that
 * completes and then takes the device and reads the high score, and DoSaveGame later writes it
 * back. Every storage step swallows exceptions, so a failure leaves values unchanged instead of
 * throwing.
 */
using System;
using System.Linq;

using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;


namespace OhNoes
{
    class Statics
    {
        public static PlayerIndex playerOne;
        public static bool playerOneSelected = false;
        public static GamePadState newState;
        public static GamePadState oldState;

        public static int highscore = 0;
        public static int score = 0;

        public static bool cantbuy = false;

        public static bool gameLoaded = false;
        public static bool deviceInitialised = false;

        public static StorageDevice device; 
        public static IAsyncResult result;
        public static IAsyncResult loaded;

        public static string saveString = "OhNoesSave";

        public static TimeSpan TimeToShake = TimeSpan.Zero;

        public static void GetPlayerOne()
        {
            // Checks all four pads. If several press Start or A during one call, the highest index
            // wins, because later matches overwrite playerOne.
            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                if (GamePad.GetState(index).IsButtonDown(Buttons.Start) || GamePad.GetState(index).IsButtonDown(Buttons.A))
                {
                    playerOne = index;
                    playerOneSelected = true;
                }
            }
        }

        public static bool InitDevice()
        {
            // Returns true only once a device has been obtained. Starting the selector still
            // returns false, so callers keep calling until InitLoad has set device.
            if (device != null)
                return true;

            // The selector is not opened while the Guide is showing, and deviceInitialised becomes
            // true only if BeginShowSelector returns without throwing.
            if (!Guide.IsVisible)
            {
                try
                {
                    result = StorageDevice.BeginShowSelector(
                     
                           playerOne, null, null);

                    deviceInitialised = true;
                }
                catch
                { }
            }
            return false;
        }

        public static void InitLoad()
        {
            try
            {
                // Until InitDevice has set result this throws and the exception is swallowed, so
                // polling early has no effect.
                if (result.IsCompleted)
                {
                    device = StorageDevice.EndShowSelector(result);
                    DoLoadGame();
                    // Set even when no save file exists, since DoLoadGame swallows its own errors
                    // and leaves highscore as it was.
                    gameLoaded = true;
                }
            }
            catch
            {
            }
        }

        public static void DoLoadGame()
        {
            try
            {
                if (device != null && device.IsConnected && result.IsCompleted)
                {
                    // Open a storage container.
                    IAsyncResult loaded = device.BeginOpenContainer(saveString, null, null);
                    // Blocks the calling thread until the container has opened.
                    loaded.AsyncWaitHandle.WaitOne();

                    using StorageContainer container = device.EndOpenContainer(loaded);

                    // Close the wait handle.
                    loaded.AsyncWaitHandle.Close();

                    string filename = "save";

                    // Check to see whether the save exists.
                    if (container.FileExists(filename))
                    {
                        // Open the file.
                        using Stream stream = container.OpenFile(filename, FileMode.Open);

                        // Read the data from the file.
                        XmlSerializer serializer = new XmlSerializer(typeof(int));
                        // The file holds a single XML-serialized int; when the file is missing,
                        // highscore keeps its current value.
                        highscore = (int)serializer.Deserialize(stream);
                        

                        // Close the file.
                        stream.Close();
                    }

                    // Dispose the container, to commit changes.
                    container.Dispose();
                }
            }catch{}
        }
        public static void DoSaveGame()
        {
            try
            {
                if (device != null && device.IsConnected && result.IsCompleted)
                {
                    // Open a storage container.
                    IAsyncResult loaded = device.BeginOpenContainer(saveString, null, null);
                    loaded.AsyncWaitHandle.WaitOne();

                    using StorageContainer container = device.EndOpenContainer(loaded);

                    // Close the wait handle.
                    loaded.AsyncWaitHandle.Close();

                    string filename = "save";

                    Stream stream;

                    // If there's no saved game, make one.
                    if (!container.FileExists(filename))
                        stream = container.CreateFile(filename);
                    // Otherwise, overwrite the old one.
                    else
                        stream = container.OpenFile(filename, FileMode.Create);

                    // Write the data into the stream.
                    XmlSerializer serializer = new XmlSerializer(typeof(int));
                    using (stream) serializer.Serialize(stream, highscore);
                    
                    // Close the stream.
                    stream.Close();

                    // Dispose the container to commit changes.
                    container.Dispose();
                }
            }
            catch
            {
            }
        }

    }
}
