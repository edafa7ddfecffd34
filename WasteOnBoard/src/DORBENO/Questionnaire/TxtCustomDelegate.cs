using UIKit;

namespace WasteOnBoard.DORBENO.Questionnaire
{
	/// <summary>
	/// Makes the value typed into a list question's custom field its answer once editing ends.
	/// </summary>
	public class TxtCustomDelegate : UITextFieldDelegate
	{
		readonly ListQuestionViewController _controller;

		public TxtCustomDelegate(ListQuestionViewController controller)
		{
			_controller = controller;
		}

		public override void EditingEnded(UITextField textField)
		{
			if (!string.IsNullOrEmpty(textField.Text))
				_controller.SetCustomAnswer(textField.Text);
		}
	}
}
