using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dalvaria.WasteOnBoard.Model.Attachment;
using Dalvaria.WasteOnBoard.Util;
using JobInstruction = Dalvaria.WasteOnBoard.Model.Instruction.Instruction;

namespace Dalvaria.WasteOnBoard.Model
{
    public partial class Session
    {
        /// <summary>The id of an instruction the driver made on this device.</summary>
        public const int MobileKeyIdInstruction = -1;

        /// <summary>
        /// Sends the selected job with a new instruction made from param. done gets the instruction
        /// when the back office took the job, null when not; the caller adds it to the job then.
        /// </summary>
        public void InstructionAsync(InstructionParam param, Action<JobInstruction> done)
        {
            var job = SelectedJob;
            var instruction = new JobInstruction
            {
                Section = param.Title,
                Description = param.Description,
                Pictures = JobInstruction.ByFileName((param.ImageFiles ?? Enumerable.Empty<string>()).Select(f => new Picture { LocalFilename = f, FileName = f })),
                Time = DateTime.Now,
                FromUser = true,
                InstructionId = MobileKeyIdInstruction
            };
            SendInstructionChange(job, instructions => instructions.Add(instruction), instruction, done);
        }

        /// <summary>
        /// Sends the selected job with the instruction of param.Id changed or deleted. done gets the
        /// changed instruction when the back office took the job, null when not; the caller changes
        /// the job then.
        /// </summary>
        public void UpdateInstructionAsync(UpdateInstructionParam param, Action<JobInstruction> done)
        {
            var job = SelectedJob;
            var old = job.Instructions.FirstOrDefault(i => i.InstructionId == param.Id);
            if (old == null)
            {
                done(null);
                return;
            }
            var change = param.InstructionParam ?? new InstructionParam();
            var pictures = old.Pictures?.Values.Where(p => change.DeleteImageFiles == null || !change.DeleteImageFiles.Contains(p.LocalFilename)).ToList()
                ?? new System.Collections.Generic.List<Picture>();
            if (change.ImageFiles != null)
                pictures.AddRange(change.ImageFiles.Where(f => pictures.All(p => p.LocalFilename != f)).Select(f => new Picture { LocalFilename = f, FileName = f }));
            var updated = new JobInstruction
            {
                Section = change.Title ?? old.Section,
                Description = change.Description ?? old.Description,
                Pictures = JobInstruction.ByFileName(pictures),
                Time = DateTime.Now,
                Author = old.Author,
                InstructionId = old.InstructionId
            };
            var index = job.Instructions.IndexOf(old);
            SendInstructionChange(job, instructions =>
            {
                if (param.Deleted)
                    instructions.RemoveAt(index);
                else
                    instructions[index] = updated;
            }, updated, done);
        }

        /// <summary>
        /// Sends the job through the DAL with its instructions changed, then puts the job's own
        /// instructions back as they were: the caller changes them when done gets a result.
        /// </summary>
        private void SendInstructionChange(Job job, Action<Instruction.InstructionCollection> change, JobInstruction result, Action<JobInstruction> done)
        {
            var context = SynchronizationContext.Current;
            Task.Run(() =>
            {
                var before = job.Instructions.ToList();
                Exception error;
                try
                {
                    change(job.Instructions);
                    m_sessionDal.UpdateExistingJob(job, out error);
                }
                finally
                {
                    job.Instructions.Clear();
                    foreach (var instruction in before)
                        job.Instructions.Add(instruction);
                }
                if (error != null)
                    Logger.Warn(LogSource, "Instruction not sent: " + error.Message);
                return error == null ? result : null;
            }).ContinueWith(t => done(t.IsFaulted ? null : t.Result),
                context != null ? TaskScheduler.FromCurrentSynchronizationContext() : TaskScheduler.Default);
        }
    }
}
