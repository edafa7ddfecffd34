using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request;
using Dalvaria.WasteOnBoard.Model;
using Xunit;
using LocalSessionDal = Dalvaria.WasteOnBoard.DataAccess.LocalFile.SessionDal;

namespace WasteOnBoard.Tests.DataAccess
{
	public class SessionStoreTests
	{
		[Fact]
		public void LocalFileSessionIsWrittenToItsFolderOnLogOff()
		{
			var folder = Path.Combine(Path.GetTempPath(), "wob-session-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try
			{
				var dal = new LocalSessionDal { LocalDataPath = folder };
				dal.SessionKey = "S-42";

				var result = dal.LogOff(false, true);

				Assert.Null(result.Error);
				Assert.True(result.Success);
				Assert.NotNull(dal.LogoffTime);
				var file = Path.Combine(folder, dal.DataFilename);
				Assert.True(File.Exists(file));
				using (var stream = File.OpenRead(file))
				{
					var stored = (LocalSessionDal)new BinaryFormatter().Deserialize(stream);
					Assert.Equal("S-42", stored.SessionKey);
					Assert.Equal(dal.LogoffTime, stored.LogoffTime);
				}
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void SessionKeyReachesTheDalAndTheRequestMessages()
		{
			var dal = new LocalSessionDal();
			var session = new Session(dal);
			session.Key = "S-7";
			Assert.Equal("S-7", dal.SessionKey);

			var message = new StartRunMessage(session);
			Assert.Equal("S-7", message.SessionKey);
			Assert.Equal("STARTRUN", message.ProcessName);
			Assert.Equal(DateTime.MaxValue, message.PreferredSendTime);

			// The send queue is kept on disk: the message comes back with its key and process.
			var stream = new MemoryStream();
			new BinaryFormatter().Serialize(stream, message);
			stream.Position = 0;
			var restored = (StartRunMessage)new BinaryFormatter().Deserialize(stream);
			Assert.Equal("S-7", restored.SessionKey);
			Assert.Equal("STARTRUN", restored.ProcessName);
			Assert.NotNull(restored.Data);
		}

		[Fact]
		public void SessionStatusTellsCrashedFromUnfinished()
		{
			var session = new Session(new LocalSessionDal());
			Assert.False(session.IsCrashed);
			Assert.False(session.IsUnfinished);

			session.SetStatusUnchecked(SessionStatus.Running);
			Assert.True(session.IsCrashed);
			Assert.False(session.IsUnfinished);

			session.SetStatusUnchecked(SessionStatus.LogOffRetrying);
			Assert.False(session.IsCrashed);
			Assert.True(session.IsUnfinished);
		}
	}
}
