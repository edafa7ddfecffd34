using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using Xunit;
using JobInstruction = Dalvaria.WasteOnBoard.Model.Instruction.Instruction;

namespace WasteOnBoard.Tests.App
{
	public class InstructionSendTests
	{
		/// <summary>A backend that notes the instructions of the job it is sent.</summary>
		class RecordingDal : RealProxy
		{
			public int SentCount = -1;
			public string SentTitle;

			public RecordingDal() : base(typeof(ISessionDal)) { }

			public override IMessage Invoke(IMessage msg)
			{
				var call = (IMethodCallMessage)msg;
				if (call.MethodName == "UpdateExistingJob")
				{
					var job = (Job)call.GetArg(0);
					SentCount = job.Instructions.Count;
					SentTitle = job.Instructions[SentCount - 1].Section;
				}
				var type = ((MethodInfo)call.MethodBase).ReturnType;
				object result = type.IsValueType && type != typeof(void) ? System.Activator.CreateInstance(type) : null;
				return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
			}
		}

		[Fact]
		public void ANewInstructionIsSentWithTheSelectedJob()
		{
			var dal = new RecordingDal();
			var session = new Session((ISessionDal)dal.GetTransparentProxy());
			var job = new Job();
			session.Jobs.Add(job);
			session.SelectedJob = job;
			JobInstruction created = null;
			var done = new ManualResetEventSlim();

			session.InstructionAsync(new InstructionParam { Title = "Gate", Description = "Code 1234" }, i => { created = i; done.Set(); });

			Assert.True(done.Wait(5000));
			Assert.Equal(1, dal.SentCount);
			Assert.Equal("Gate", dal.SentTitle);
			Assert.Equal("Code 1234", created.Description);
			Assert.Empty(job.Instructions);
		}
	}
}
