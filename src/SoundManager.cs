/*
 * Loads the game's song and sound effects once through Initialize, then plays, stops, pauses and
 * resumes them behind two flags, PlaySound for effects and PlayMusic for the song. Effects that
 * must be stoppable or have a set volume are played through stored instances. If the user's own
 * music is already active at startup, both flags are cleared and MusicActive is set, which makes
 * the two toggle methods do nothing. The play, stop, pause and resume methods wrap their work in
 * catch-all blocks, so audio errors do not reach the caller.
 */
#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Digger
{
    public static class SoundManager
    {
        static SoundEffect playerShot;
        static SoundEffect bagFall;
        static SoundEffect bonus;
        static SoundEffect lose;
        /// <summary>
        /// Checked by every play, stop, pause and resume method before touching the song; switched
        /// by StartStopMusic.
        /// </summary>
        public static bool PlayMusic = true;
        static Song pSong;
        static SoundEffect gameOver;
        /// <summary>
        /// Checked by every effect play and stop method; switched by StartStopSound.
        /// </summary>
        public static bool PlaySound = true;
        /// <summary>
        /// Held so a later call can stop the same playback; playerShot has no instance and is
        /// played fire-and-forget.
        /// </summary>
        static SoundEffectInstance iBonus;
        static SoundEffectInstance iGameOver;
        static SoundEffectInstance iBagFall;
        static SoundEffectInstance iLose;
        /// <summary>
        /// True when outside music was playing at startup; while set, StartStopMusic and
        /// StartStopSound change nothing.
        /// </summary>
        public static bool MusicActive = false;


        public static void Initialize(ContentManager content)
        {
            // load the content
            try
            {
                pSong = content.Load<Song>("Music\\Playing2");
                playerShot = content.Load<SoundEffect>("Music\\Shot");
                bagFall = content.Load<SoundEffect>("Music\\Bagfall");
                bonus = content.Load<SoundEffect>("Music\\ChaseEnemy");
                
                gameOver = content.Load<SoundEffect>("Music\\GameOver");
                lose = content.Load<SoundEffect>("Music\\Lose");
                

                // Created only after every Load succeeds; if a Load throws, the empty catch leaves
                // this and later fields unset, and the catch blocks in the play methods absorb the
                // resulting errors.
                iGameOver= gameOver.CreateInstance();
                iBonus = bonus.CreateInstance();
                iBagFall = bagFall.CreateInstance();
                iLose = lose.CreateInstance();
               
                // the music is managed by the media player of the user
                //here i can check if the music is running
                if (MediaPlayer.Queue.ActiveSong != null)
                {
                    // Both flags go off so the game neither starts its song over the user's music
                    // nor plays effects.
                    SoundManager.MusicActive = true;

                    SoundManager.PlaySound = false;
                    SoundManager.PlayMusic = false;
                }
               
                
                
            }
            catch { }
        }

        public static void GameOverPlay()
        {
            try
            {
                if (SoundManager.PlaySound)
                {
                    iGameOver.Volume = .50f;
                    iGameOver.Play();
                }
            }
            catch { }
            
        }

        public static void GameOverStopPlay()
        {
            try
            {
                if (SoundManager.PlaySound)
                {
                    iGameOver.Stop();
                }
            }
            catch { }

        }
        public static void GameStartPlay()
        {
            try
            {
                if (SoundManager.PlayMusic)
                {
                    // The song loops at one fifth volume until GameStopPlay or GamePausePlay.
                    MediaPlayer.IsRepeating = true;
                    MediaPlayer.Volume = .2f;
                    MediaPlayer.Play(pSong);
                }

            }
            catch { }

        }
        public static void GameStopPlay()
        {
            try
            { 
                if (SoundManager.PlayMusic)
                {
                     
                    MediaPlayer.Stop();
                }

            }
            catch { }
        }
        public static void GamePausePlay()
        {
            try
            {
                if (SoundManager.PlayMusic)
                {
                    MediaPlayer.Pause();
                }
            }
            catch { }
        }

        public static void GameResumePlay()
        {
            try
            {
                if (SoundManager.PlayMusic)
                {
                    MediaPlayer.Resume();

                }
            }
            catch { }

        }
        public static void PlayPlayerShot()
        {
            try
            {
                if (SoundManager.PlaySound)
                {
                    // SoundEffect.Play starts an independent playback, so rapid shots can overlap
                    // and none can be stopped.
                    playerShot.Play();
                }
            }
            catch { }



        }

        public static void PlayLose()
        {
            try
            {
                if (SoundManager.PlaySound)
                {
                    iLose.Volume = .20f;
                    iLose.Play();
                }
            }
            catch { }
        }
       
        public static void StopPlayLose()
        {
            try
            {
                if (SoundManager.PlaySound)
                {
                    iLose.Stop();
                }
            }
            catch { }

        }
        public static void PlayBagFall()
        {
            try
            {
                if (SoundManager.PlaySound)
                {
                   // Volume is set on the instance before each play, keeping the bag sound quiet
                   // at one tenth.
                   iBagFall.Volume = .1f;
                   iBagFall.Play();
                }
            }
            catch { }

        }

        public static void PlayStopBagFall()
        {
            try
            { 
                if (SoundManager.PlaySound)
                {
                    iBagFall.Stop();
                }
            }
            catch { }

        }
        public static void PlayStartBonus()
        {
            try
            { 
                if (SoundManager.PlaySound)
                {
                    iBonus.Volume = .1f;
                    iBonus.Play();
                }
            }
            catch { }


        }
        public static void PlayStopBonus()
        {
            try
            {

                if (SoundManager.PlaySound)
                {
                    iBonus.Stop();
                }
            }
            catch { }

        }
        public static void StartStopMusic()
        {
            // Pause runs before PlayMusic is cleared and resume after it is set, because
            // GamePausePlay and GameResumePlay act only while the flag is true.
            if (!SoundManager.MusicActive)
            {
                // Any state other than Playing, such as Paused or Stopped, is treated as off and
                // leads to a resume.
                if (MediaPlayer.State == MediaState.Playing)
                {
                    GamePausePlay();
                    SoundManager.PlayMusic = false;
                }
                else
                {
                    SoundManager.PlayMusic = true;
                    GameResumePlay();
                }
            }
        }
        public  static void StartStopSound()
        {
            if (!SoundManager.MusicActive)
            { 
                // Stop these before the flag flips, because PlayStopBonus, PlayStopBagFall,
                // GameOverStopPlay and StopPlayLose do nothing while PlaySound is false and could
                // not stop them later.
                if (iBonus.State == SoundState.Playing)
                {
                    iBonus.Stop();
                }
                if (iBagFall.State == SoundState.Playing)
                {
                  iBagFall.Stop();
                }
                if (iGameOver.State == SoundState.Playing)
                {
                    iGameOver.Stop();
                }
                if (iLose.State == SoundState.Playing)
                {
                    iLose.Stop();
                }
                // Turning sound back on restarts nothing; the stopped instances play again only on
                // their next play call.
                if (SoundManager.PlaySound == true)
                {
                    SoundManager.PlaySound = false;
                }
                else
                {
                    SoundManager.PlaySound = true;
                }
            }
        }
    }
}
