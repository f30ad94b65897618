/*
 * Shows a message form that plays a sound and offers buttons to close, open the alarm
 * configuration for the same ID, stop the sound, or snooze. Assigning SoundFileName stores the
 * path and starts playback at once. Snooze hides the form and creates a timer. When the timer
 * fires, OnTimer shows the form, replays the sound and frees the timer.
 */
using System;
using Borland.Vcl;
using Borland.Delphi;
using Borland.Delphi.Windows;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace messageDisplay
{   
	[TUnitName("messageDisplay")]
	public class TMassageDisplay : TForm
	{
		public TMemo Memo1;
		public TMediaPlayer MediaPlayer1;
		public TSpeedButton SpeedButton1;
		public TSpeedButton SpeedButton2;
		public TSpeedButton SpeedButton3;
		public TSpeedButton SpeedButton4;
		internal TTimer Timer;
		internal String FSoundFileName;
		public System.Int32 ID;
		
        public void SpeedButton1Click(System.Object Sender)
        {
            Close();
		}
		
        public void SpeedButton2Click(System.Object Sender)
        {
            AlarmConfig.TAlarmConfigForm F = new AlarmConfig.TAlarmConfigForm(null);
			// The configuration form receives this form's ID before it is shown, and this form
			// then closes.
			F.ID = ID;
			F.Show();
			Close();
		}
		
        public void SpeedButton3Click(System.Object Sender)
        {
            MediaPlayer1.Stop();
			SpeedButton3.Enabled = false;
		}
		
        public void SpeedButton4Click(System.Object Sender)
        {
            MediaPlayer1.Stop();
			MediaPlayer1.Close();
			SpeedButton3.Enabled = false;
			Hide();
			Timer = new TTimer(this);
			try
			{
				// 3000 * 100 = 300000 milliseconds, so the form reappears after five minutes.
				Timer.Interval = 3000 * 100;
				Timer.OnTimer = OnTimer;
				Timer.Enabled = true;
			}
			finally
			{
			}
		}
		
        internal void SetSoundFileName(String Value)
        {
            FSoundFileName = Value;
			// Any failure to open or play is swallowed, and the stop button then keeps its
			// previous state.
			try
			{
				MediaPlayer1.Close();
				MediaPlayer1.FileName = Value;
				MediaPlayer1.Open();
				MediaPlayer1.Play();
				SpeedButton3.Enabled = true;
			}
			catch (Exception)
			{
            }
		}
		
        internal void OnTimer(System.Object Sender)
        {
            Show();
			try
			{
				MediaPlayer1.Close();
				// Reopens whatever file name SetSoundFileName last gave the player.
				MediaPlayer1.Open();
				MediaPlayer1.Play();
				SpeedButton3.Enabled = true;
			}
			catch (Exception)
			{
            }
			// Freeing the timer here makes each snooze fire only once, and the next snooze click
			// creates a new timer.
			Timer.Free();
		}
		
		[Browsable(false)]
        public String SoundFileName
        {
            get
            {
                {
                    String Result = FSoundFileName;
					return Result;
				}
			}
            set
            {
                SetSoundFileName(value);
            }
        }
		
        public TMassageDisplay(System.ComponentModel.Component AOwner) : base(AOwner)
        {
		}
		
        [TIdentifier("CreateNew")]
        public TMassageDisplay(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] System.Int32 Dummy, [In] [DefaultParameterValue(default(TCustomForm.CreateNewOption))] TCustomForm.CreateNewOption Option) : base(AOwner, Dummy, Option)
        {
        }
	}
}
