using System.Diagnostics;
using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.Model
{
    /// <summary>
    /// One transition in the job status table: when a job goes from the old action/prompt pair to
    /// the new pair, the result action and prompt describe the outcome to record.
    /// </summary>
    class JobOperationTransitRule
    {
		/// <summary>
		/// The old action.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OperationAction m_oldAction;

		/// <summary>
		/// The old prompt.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OperationPrompt m_oldPrompt;

		/// <summary>
		/// The new action.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OperationAction m_newAction;

		/// <summary>
		/// The new prompt.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OperationPrompt m_newPrompt;

		/// <summary>
		/// Whether the result prompt should be changed.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_shouldChangeResultPrompt;

		/// <summary>
		/// The result action.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OperationAction m_resultAction;

		/// <summary>
		/// The result prompt.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OperationPrompt m_resultPrompt;

		/// <summary>
		/// The remarks.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_remarks;

        /// <summary>
        /// Built once by the static constructor and shared by every caller; the list is mutable, so
        /// any edit made through DefaultRules affects all users.
        /// </summary>
        private static List<JobOperationTransitRule> s_defaultRules;

        static JobOperationTransitRule()
        {
            InitDefaultRules();
        }

        public JobOperationTransitRule()
        { }

		/// <summary>
		/// Sets the action of the old.
		/// </summary>
		/// <value>The old action.</value>
		public OperationAction OldAction
        {
            set
            {
                m_oldAction = value;
            }
        }

		/// <summary>
		/// Gets or sets the old prompt.
		/// </summary>
		/// <value>The old prompt.</value>
		public OperationPrompt OldPrompt
        {
            set
            {
                m_oldPrompt = value;
            }
        }

		/// <summary>
		/// Gets or sets the new action.
		/// </summary>
		/// <value>The new action.</value>
		public OperationAction NewAction
        {
            set
            {
                m_newAction = value;
            }
        }

		/// <summary>
		/// Gets or sets the new prompt.
		/// </summary>
		/// <value>The new prompt.</value>
		public OperationPrompt NewPrompt
        {
            set
            {
                m_newPrompt = value;
            }
        }

		/// <summary>
		/// Gets or sets whether should change result prompt.
		/// </summary>
		/// <value>Should change result prompt.</value>
		public bool ShouldChangeResultPrompt
        {
            set
            {
                m_shouldChangeResultPrompt = value;
            }
        }

		/// <summary>
		/// Gets or sets the result action.
		/// </summary>
		/// <value>The result action.</value>
		public OperationAction ResultAction
        {
            set
            {
                m_resultAction = value;
            }
        }

		/// <summary>
		/// Sets the result prompt.
		/// </summary>
		/// <value>The result prompt.</value>
		public OperationPrompt ResultPrompt
        {
            set
            {
                m_resultPrompt = value;
            }
        }

        /// <summary>
        /// Gets or sets the remarks.
        /// </summary>
        /// <value>The remarks.</value>
        public string Remarks
        {
            set
            {
                m_remarks = value;
            }
        }

		/// <summary>
		/// Gets the default rules.
		/// </summary>
		/// <value>The default rules.</value>
		public static List<JobOperationTransitRule> DefaultRules
        {
            get
            {
                return s_defaultRules;
            }
        }

		/// <summary>
		/// The default rule for going from the old action and prompt to the new ones; null when
		/// no rule tells that transition.
		/// </summary>
		public static JobOperationTransitRule Find(OperationAction oldAction, OperationPrompt oldPrompt, OperationAction newAction, OperationPrompt newPrompt)
		{
			return s_defaultRules.Find(r => r.m_oldAction == oldAction && r.m_oldPrompt == oldPrompt && r.m_newAction == newAction && r.m_newPrompt == newPrompt);
		}

		/// <summary>
		/// Records the rule's outcome on the operation: the result action where the rule names one,
		/// the result prompt where the rule changes it (or names one), and the remarks.
		/// </summary>
		public void Apply(JobOperation operation)
		{
			if (m_resultAction != default(OperationAction))
				operation.Action = m_resultAction;
			if (m_shouldChangeResultPrompt || m_resultPrompt != OperationPrompt.None)
				operation.PromptType = m_resultPrompt;
			if (m_remarks != null)
				operation.Remarks.Add(m_remarks);
		}

		/// <summary>
		/// Inits the default rules.
		/// </summary>
		private static void InitDefaultRules()
        {
            // Guards against building the list twice, so a second call keeps the existing rules.
            if (s_defaultRules != null)
                return;

            s_defaultRules = new List<JobOperationTransitRule>();

            // No old action or prompt is set, so both stay at their enum defaults; the rule
            // describes leaving the starting state with an empty load.
            s_defaultRules.Add(new JobOperationTransitRule
            {
                NewAction = OperationAction.InProgress,
                NewPrompt = OperationPrompt.OnMyWay,
                ResultAction = OperationAction.Skipped,
                ResultPrompt = OperationPrompt.EmptyLoad,
                Remarks = "Empty load."
            });

            // Here ShouldChangeResultPrompt is true but no ResultAction is set, so the result
            // action stays at its default and only the prompt is meant to change.
            s_defaultRules.Add(new JobOperationTransitRule
            {
                OldAction = OperationAction.InProgress,
                OldPrompt = OperationPrompt.OnMyWay,
                NewAction = OperationAction.Blocked,
                NewPrompt = OperationPrompt.WaitDigOut,
                ShouldChangeResultPrompt = true,
                ResultPrompt = OperationPrompt.DigOutProblems,
                Remarks = "Cannot dig out."
            });

            // Leaving the dig-out block goes straight to waiting for overweight, not to weighing,
            // and resets the result prompt to a normal load.
            s_defaultRules.Add(new JobOperationTransitRule
            {
                OldAction = OperationAction.Blocked,
                OldPrompt = OperationPrompt.WaitDigOut,
                NewAction = OperationAction.InProgress,
                NewPrompt = OperationPrompt.WaitOverweight,
                ShouldChangeResultPrompt = true,
                ResultPrompt = OperationPrompt.NormalLoad,
            });

            // Without an explicit result prompt, this rule leaves the job's result untouched.
            s_defaultRules.Add(new JobOperationTransitRule
            {
                OldAction = OperationAction.InProgress,
                OldPrompt = OperationPrompt.WaitDigOut,
                NewAction = OperationAction.InProgress,
                NewPrompt = OperationPrompt.WaitWeighing,
                ShouldChangeResultPrompt = false,
            });

            s_defaultRules.Add(new JobOperationTransitRule
            {
                OldAction = OperationAction.InProgress,
                OldPrompt = OperationPrompt.WaitWeighing,
                NewAction = OperationAction.InProgress,
                NewPrompt = OperationPrompt.WaitOverweight,
            });

            // ResultPrompt is given but ShouldChangeResultPrompt stays false, so whether
            // Overweight is applied depends on how the flag is read.
            s_defaultRules.Add(new JobOperationTransitRule
            {
                OldAction = OperationAction.InProgress,
                OldPrompt = OperationPrompt.WaitOverweight,
                NewAction = OperationAction.Blocked,
                NewPrompt = OperationPrompt.WaitOverweight,
                ResultPrompt = OperationPrompt.Overweight
            });

            s_defaultRules.Add(new JobOperationTransitRule
            {
                OldAction = OperationAction.Blocked,
                OldPrompt = OperationPrompt.WaitOverweight,
                NewAction = OperationAction.Blocked,
                NewPrompt = OperationPrompt.Overweight,
            });

            // The last step of the overweight chain, Overweight to WaitOverload, records Overload
            // as the result.
            s_defaultRules.Add(new JobOperationTransitRule
            {
                OldAction = OperationAction.Blocked,
                OldPrompt = OperationPrompt.Overweight,
                NewAction = OperationAction.Blocked,
                NewPrompt = OperationPrompt.WaitOverload,
                ShouldChangeResultPrompt = true,
                ResultPrompt = OperationPrompt.Overload,
            });
        }
    }
}
