using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MonoTouch.Dialog;
using UIKit;

namespace WasteOnBoard.JobDetail.BinContent
{
	public partial class ContentItemEditorViewController
	{
		/// <summary>
		/// Without Data or SetData the form starts from the defaults.
		/// </summary>
		void ResumeUpdate()
		{
			if (m_dataViewModel == null)
				SetData(null, null);
		}

		/// <summary>
		/// The editor's first page, whose navigation item carries the Save button.
		/// </summary>
		void SetupForEditMode()
		{
			if (ViewControllers == null || ViewControllers.Length == 0)
				PushViewController(new DialogViewController(new RootElement("Detail")), false);
		}

		/// <summary>
		/// The bar's title in the app's font.
		/// </summary>
		void SetTextAttribute()
		{
			NavigationBar.TitleTextAttributes = new UIStringAttributes { Font = ThemeProvider.Current.Font };
		}

		void OnSaved()
		{
			Saved?.Invoke(this, EventArgs.Empty);
		}

		void OnCanceled()
		{
			Canceled?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// The editor's rows, made from the model's captioned fields: an enum field is a choice of its
		/// names, an [Entry] field a text entry. A change is written back to the model at once.
		/// </summary>
		class MainBinContentEditor : RootElement
		{
			public MainBinContentEditor(DataViewModel model) : base("Detail")
			{
				var section = new Section();
				foreach (var field in typeof(DataViewModel).GetFields())
				{
					var caption = field.GetCustomAttribute<CaptionAttribute>()?.Caption ?? field.Name;
					if (field.FieldType.IsEnum)
					{
						var names = Enum.GetNames(field.FieldType);
						var choice = new RootElement(caption, new RadioGroup(Array.IndexOf(names, field.GetValue(model).ToString())));
						var choices = new Section();
						foreach (var name in names)
						{
							var radio = new RadioElement(name);
							radio.Tapped += () => field.SetValue(model, Enum.Parse(field.FieldType, name));
							choices.Add(radio);
						}
						choice.Add(choices);
						section.Add(choice);
					}
					else
					{
						var entryAttribute = field.GetCustomAttribute<EntryAttribute>();
						var entry = new EntryElement(caption, entryAttribute?.Placeholder, (string)field.GetValue(model));
						entry.KeyboardType = entryAttribute?.KeyboardType ?? UIKeyboardType.Default;
						entry.Changed += (sender, e) => field.SetValue(model, entry.Value);
						section.Add(entry);
					}
				}
				Add(section);
			}
		}
	}
}
