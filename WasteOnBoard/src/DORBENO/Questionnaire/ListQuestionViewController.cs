using System;
using System.Linq;


using Foundation;
using UIKit;

using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Questionnaire;

namespace WasteOnBoard.DORBENO.Questionnaire
{
	/// <summary>
	/// This class represents a list question in the questionnaire.
	/// It has a list of values on the top and a list of options in the table.
	/// </summary>
	[Register("ListQuestionViewController")]
	public class ListQuestionViewController : UIViewController
	{
		#region events

		/// <summary>
		/// While the input of a custom value is not allowed,
		/// the given answer is always valid
		/// </summary>
		public event EventHandler<Answer> OnSave;
		public event EventHandler Cancelled;

		#endregion

		#region fields

		private readonly ListQuestion _question;

		private UIBarButtonItem _saveButtonItem;

		#endregion

		#region outlets

		[Outlet("imgCheck")]
		UIImageView imgCheck { set; get; }

		[Outlet("lblCustom")]
		UILabel lblCustom { set; get; }

		[Outlet("lvlPredefined")]
		UILabel lvlPredefined { set; get; }

		[Outlet("tvAnswers")]
		UITableView tvAnswers { set; get; }

		[Outlet("txtCustom")]
		UITextField txtCustom { set; get; }

		private void ReleaseDesignerOutlets()
		{
		}

		#endregion

		#region constructors + public methods

		public ListQuestionViewController(ListQuestion question)
			: base("ListQuestionViewController",null)
		{
			_question = question;

			// Questionnaire and Dalvaria option lists
			_saveButtonItem = new UIBarButtonItem(UIBarButtonSystemItem.Save);
			_saveButtonItem.Clicked += EhSaveQuestion;

			var closeButtonItem = new UIBarButtonItem("Close", UIBarButtonItemStyle.Bordered, EhCloseQuestion);

			// Button Order: right to left


			NavigationItem.RightBarButtonItems = question.Answers == null ? 
				new[] { _saveButtonItem, closeButtonItem } : 
				new[] { _saveButtonItem };
		}

		public override void ViewDidLoad()
		{
			// There can be predefined values'
			Title = _question.Question;
			lvlPredefined.Text = _question.Description;
			imgCheck.Hidden = true;

			// Always allow predefined value
			tvAnswers.Source = new PredefinedAnswerDatasource(_question) { Picked = UpdateButtonStatus };

			// The custom value field is shown only when the questionnaire allows custom values;
			// the predefined list is always available.
			if (_question.Questionnaire.AllowCustomValue)
			{
				lblCustom.Hidden = false;

				txtCustom.Hidden = false;
				txtCustom.Text = "";
				txtCustom.Delegate = new TxtCustomDelegate(this);
				txtCustom.ShouldChangeCharacters = (textfield, range, replacementString) =>
				{
					// Items backed by an option list never accept typed text, so every edit is
					// rejected.
					if (_question.Answers != null)
					{
						return false;
					}

					// Length the text would have after the edit, e.g. 10 chars, replacing a range
					// of 2 with 3 chars gives 11.
					var newLength = (textfield.Text?.Length ?? 0) + replacementString.Length - range.Length;

					//different logic for accessibility feature 
					if (replacementString.Length > 1)
					{
						if (replacementString == "IDENTIFIER_FOR_RECTURN") //return
						{
							textfield.ResignFirstResponder();
						}
						else if (replacementString == "IDENTIFIER_FOR_DELETE") //delete
						{
							textfield.DeleteBackward();
						}
						else
						{
							return newLength <= 255;
						}
						return false;
					}

					// Other edits replace their range, capped at 255 characters in total.
					return newLength <= 255;
				};
			}
			else
			{
				lblCustom.Hidden = true;
				txtCustom.Hidden = true;
			}

			UpdateButtonStatus();
		}

		private void EhSaveQuestion(object sender, EventArgs args)
		{
			Save();
		}

		// dismiss the form 
		private void EhCloseQuestion(object sender, EventArgs e)
		{
			Close();
		}

		private void UpdateButtonStatus()
		{
			// Save is enabled only when an answer exists and holds a value.
			_saveButtonItem.Enabled = _question.CurrentAnswer != null &&
									  _question.CurrentAnswer.Value != null;
		}

		#endregion

		#region private methods

		public override void ViewDidAppear(bool animated)
		{
			base.ViewDidAppear(animated);

			// Free text input gets the keyboard straight away; option list items do not.
			if (_question.Answers == null)
			{
				txtCustom.BecomeFirstResponder();
			}

			// Only a confirmed job with a non-empty first answer value prefills the text field.
			if (_question.CurrentAnswer == null ||
			    _question.CurrentAnswer.Value == null ||
			    _question.CurrentAnswer.Value.Length <= 0 ||
			    _question.Questionnaire.JobStatus != JobStatus.Completed)
			{
				return;
			}

			if (_question.Questionnaire.AllowCustomValue)
			{
				txtCustom.Text = _question.CurrentAnswer.Value;
			}
		}

		/// <summary>
		/// A typed value becomes the answer.
		/// </summary>
		internal void SetCustomAnswer(string value)
		{
			_question.CurrentAnswer = new Answer { Description = value, Value = value };
			UpdateButtonStatus();
		}

		private void Save()
		{
			// Raised with the current answer as is; no validation happens here.
			if(OnSave != null)
				OnSave(this, _question.CurrentAnswer);
		}

		private void Close()
		{
			if(Cancelled != null)
				Cancelled(this, EventArgs.Empty);
		}
		#endregion
	}
}
