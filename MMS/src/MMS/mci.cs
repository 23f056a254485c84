/*
 * Plays one media file through the Windows MCI command-string interface in winmm.dll: the
 * constructor opens the file as an mpegvideo device under an alias, and every later command names
 * that alias. Commands return the MCI error code, 0 (NOERROR) meaning success, which GetError
 * turns into text.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace MMS
{
	public class MCI
	{
		public const int NOERROR=0;
		public readonly string strAlias;

		[DllImport("winmm.dll", EntryPoint="mciSendString") ]
		private static extern int mciSendString(
			string strCommand,
			StringBuilder strResult,
			int nResultBufferSize,
			int hwndCallback);

		[DllImport("winmm.dll", EntryPoint="mciGetErrorString") ]
		private static extern int mciGetErrorString(
			int nErrorCode,
            StringBuilder strError,
			int nErrorBuffersize);
	   
		public MCI(string strFilename)
			: this(strFilename, "MyMCIAlias")
		{}

		public MCI(string strFilename, string strAlias)
		{
			this.strAlias = strAlias;
			SendCommand("open \"" + strFilename + "\" type mpegvideo alias " + strAlias);
		}
		public int Play()
		{
			return SendCommand("play " + strAlias);
		}

		public int Pause()
		{
			return SendCommand("pause " + strAlias);
		}
		public int Stop()
		{
			// Sends close, which releases the device and its alias, so this object cannot play
			// again afterwards.
			return SendCommand("close " + strAlias);
		}

		public string GetError(int nError)
		{
			StringBuilder strError = new StringBuilder(256, 256);
			mciGetErrorString(nError, strError, 256);
			return strError.ToString();
		}
        
  
		private static int SendCommand(string strCommand)
		{
			StringBuilder strResult = new StringBuilder(1024, 1024);
			return mciSendString(strCommand, strResult, 1024, 0);
		}
	}
}
