/*
 * Models an activity logged with a reason picked from a fixed list and tied to a route by its
 * unique id. The reason alone decides the title through a localized text lookup, and the progress
 * and GA titles return that same title, so all three change together. The kind is always the
 * default activity type.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.Activity
{
    [Serializable]
    public class DefaultActivity : BaseActivity
    {
        /// <summary>
        /// List of possible reasons to select from ID's
        /// </summary>
        public enum ActivityReasonType
        {
            /// <summary>
            /// The numbers are set by hand and leave gaps (7 to 11 and 13 to 15 are unused), so a
            /// reason's value cannot be worked out from its place in the list; keep each number as
            /// it is when adding reasons.
            /// </summary>
            PhoneCall = 0,
            TrafficJam = 1,
            InConsultationWithPlanner = 2,
            WorkNotAccessible = 3,
            WaitForCustomer = 4,
            WaitForNextOrder = 5,
            BusyAtDisposalSite = 6,
            Washing = 12,
            Waiting = 16
        }
        
        /// <summary>
        /// An activity built with the parameterless constructor starts as PhoneCall, because that
        /// is the zero value.
        /// </summary>
        public ActivityReasonType ReasonType;
        /// <summary>
        /// Free text kept beside the reason; the title does not read it.
        /// </summary>
        public string OtherReason;


        public DefaultActivity()
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="Dalvaria.WasteOnBoard.Model.Activity.DefaultActivity"/> class.
		/// </summary>
		/// <param name="rs">Reason.</param>
		/// <param name="routId">Rout identifier.</param>
		public DefaultActivity(ActivityReasonType rs, int routId)
        {
            // Only the route is linked here; OrderUniqueIdReference stays at zero until set.
            ReasonType = rs;
            RouteUniqueIdReference = routId;
        }

		/// <summary>
		/// Gets the title.
		/// </summary>
		/// <value>The title.</value>
		public override string Title
        {
            get
            {
                // Each known reason maps to its own text key under the same ACT_DEFAULT group. A
                // number outside the enum, such as (ActivityReasonType)7, falls to the default
                // case and gives an empty title.
                switch (ReasonType)
                {
                    case ActivityReasonType.PhoneCall:
                        return LanguageHelper.Text(Language.namedText.ACT_DEFAULT, Language.textKey.PHONE_CALL);
                    case ActivityReasonType.TrafficJam:
                        return LanguageHelper.Text(Language.namedText.ACT_DEFAULT, Language.textKey.TRAFFIC_JAM);
                    case ActivityReasonType.InConsultationWithPlanner:
                        return LanguageHelper.Text(Language.namedText.ACT_DEFAULT, Language.textKey.IN_CONSULTATION_WITH_THE_PLANNER);
                    case ActivityReasonType.WorkNotAccessible:
                        return LanguageHelper.Text(Language.namedText.ACT_DEFAULT, Language.textKey.WORK_SITE_NOT_ACCESSIBLE);
                    case ActivityReasonType.WaitForCustomer:
                        return LanguageHelper.Text(Language.namedText.ACT_DEFAULT, Language.textKey.WAIT_FOR_CUSTOMER);
                    case ActivityReasonType.WaitForNextOrder:
                        return LanguageHelper.Text(Language.namedText.ACT_DEFAULT, Language.textKey.WAIT_FOR_NEXT_JOB);
                    case ActivityReasonType.BusyAtDisposalSite:
                        return LanguageHelper.Text(Language.namedText.ACT_DEFAULT, Language.textKey.BUSY_AT_DISPOSAL_SITE);
                    case ActivityReasonType.Washing:
                        return LanguageHelper.Text(Language.namedText.ACT_DEFAULT, Language.textKey.WASHING);
                    case ActivityReasonType.Waiting:
                        return LanguageHelper.Text(Language.namedText.ACT_DEFAULT, Language.textKey.WAITING);
                    default:
                        return "";
                }
            }
        }

		/// <summary>
		/// Gets the progress title.
		/// </summary>
		/// <value>The progress title.</value>
		public override string ProgressTitle
        {
            get
            {
                // Same text as Title, so the progress title is also empty for an unknown reason.
                return Title;
            }
        }

		/// <summary>
		/// Gets the type of the kind.
		/// </summary>
		/// <value>The kind.</value>
		public override ActivityType Kind
        {
            get
            {
                // Every DefaultActivity reports the same kind, whatever its reason.
                return ActivityType.Default;
            }
        }

		/// <summary>
		/// Gets the GA title.
		/// </summary>
		/// <value>The GA title.</value>
		public override string GATitle
        {
            get
            {
                // Reads Title again, so each read repeats the text lookup.
                return Title;
            }
        }
    }
}
