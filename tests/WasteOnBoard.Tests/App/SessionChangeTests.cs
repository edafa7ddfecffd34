using System.Collections.Generic;
using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class SessionChangeTests
	{
		class CountingDelegate : AppDelegateCommon
		{
			public readonly List<Session> Seen = new List<Session>();

			protected override void OnSessionChanged()
			{
				Seen.Add(session);
			}
		}

		[Fact]
		public void EachNewSessionIsToldToTheDelegate()
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var first = new Session(FakeSessionDal.Create());
			var second = new Session(FakeSessionDal.Create());
			var app = new CountingDelegate();

			app.Session = first;
			app.Session = second;
			app.Session = null;

			Assert.Equal(new[] { first, second, null }, app.Seen);
		}
	}
}
