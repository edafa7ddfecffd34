using System;
using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using WasteOnBoard.DORBENO.Home;
using WasteOnBoard.Helper;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class HomeDetailScreenTests
	{
		[Fact]
		public void ASessionSentThroughTheMessengerReachesTheHomeDetailScreen()
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var first = new Session(FakeSessionDal.Create());
			var next = new Session(FakeSessionDal.Create());
			var screen = new HomeDetailViewController(first);
			Assert.Same(first, screen.Session);

			KocAgentMessager.Instance.Send(next);

			Assert.Same(next, screen.Session);
			KocAgentMessager.Instance.Unregister(screen);
			GC.KeepAlive(screen);
		}
	}
}
