using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	/// <summary>
	/// The server's acceptance of a RequestStartShift (101); its rejection is RejectStartShift (102).
	/// The number 103 is chosen: no file tells it.
	/// </summary>
	[Serializable]
	[DcsMessage(103, DcsMessageType.Command)]
	[XmlRoot("DCS_MESSAGE")]
	public class AcceptStartShiftMessage : DcsMessage, IXmlSerializable, IJsonSerializable
	{
		public string PlateNum { get; set; }

		public string OwnerId { get; set; }

		/// <summary>
		/// The reasons a job may not be done (REASON_NOT elements: the CODE attribute and the text),
		/// which the driver picks from when failing a job.
		/// </summary>
		public List<Model.Code> ReasonsNot { get; } = new List<Model.Code>();

		/// <summary>
		/// The run's questionnaires (QUESTIONNAIRE elements, ALLOW_CUSTOM_VALUE true or false): each
		/// QUESTION its TEXT, DESCRIPTION and the ANSWER elements to pick from.
		/// </summary>
		public List<Model.Questionnaire.Questionnaire> Questionnaires { get; } = new List<Model.Questionnaire.Questionnaire>();

		/// <summary>
		/// The depots and fuel stations of the day (Depots and FuelStations elements, rows as the
		/// server XML readers read them).
		/// </summary>
		public List<Model.Depot> Depots { get; } = new List<Model.Depot>();

		public List<Model.FuelStation> FuelStations { get; } = new List<Model.FuelStation>();

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			if (StartRead(reader, true))
			{
				reader.Skip();
				return;
			}
			reader.ReadStartElement();
			while (reader.MoveToContent() == XmlNodeType.Element)
			{
				switch (reader.Name)
				{
					case "PLATE_NUM": PlateNum = reader.ReadElementContentAsString(); break;
					case "OWNER_ID": OwnerId = reader.ReadElementContentAsString(); break;
					case "REASON_NOT":
						var code = reader.GetAttribute("CODE");
						ReasonsNot.Add(new Model.Code(code, reader.ReadElementContentAsString()));
						break;
					case "QUESTIONNAIRE":
						Questionnaires.Add(ReadQuestionnaire((System.Xml.Linq.XElement)System.Xml.Linq.XNode.ReadFrom(reader)));
						break;
					case "Depots":
						Xml.Depots.Load(Depots, ReadRows(reader));
						break;
					case "FuelStations":
						Xml.FuelStations.Load(FuelStations, ReadRows(reader));
						break;
					default: reader.Skip(); break;
				}
			}
			reader.ReadEndElement();
		}

		private static System.Xml.XPath.XPathDocument ReadRows(XmlReader reader)
		{
			return new System.Xml.XPath.XPathDocument(((System.Xml.Linq.XElement)System.Xml.Linq.XNode.ReadFrom(reader)).CreateReader());
		}

		private static Model.Questionnaire.Questionnaire ReadQuestionnaire(System.Xml.Linq.XElement element)
		{
			var questionnaire = new Model.Questionnaire.Questionnaire { AllowCustomValue = (bool?)element.Attribute("ALLOW_CUSTOM_VALUE") ?? false };
			foreach (var question in element.Elements("QUESTION"))
			{
				var answers = question.Elements("ANSWER").Select((a, i) => new Model.Questionnaire.Answer(i, a.Value)).ToList();
				questionnaire.Questions.Add(new Model.Questionnaire.ListQuestion
				{
					Index = questionnaire.Questions.Count, Question = (string)question.Attribute("TEXT"), Description = (string)question.Attribute("DESCRIPTION"),
					Questionnaire = questionnaire, Answers = answers.Count == 0 ? null : answers
				});
			}
			return questionnaire;
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			StartWrite(writer);
			WriteXmlElement(writer, "PLATE_NUM", PlateNum);
			WriteXmlElement(writer, "OWNER_ID", OwnerId);
			foreach (var reason in ReasonsNot)
			{
				writer.WriteStartElement("REASON_NOT");
				writer.WriteAttributeString("CODE", reason.Id);
				writer.WriteString(reason.Description);
				writer.WriteEndElement();
			}
		}

		void IJsonSerializable.ReadJson(JsonReader reader)
		{
			ReadJsonFields(reader);
		}

		void IJsonSerializable.WriteJson(JsonWriter writer)
		{
			StartWrite(writer);
			writer.WritePropertyName("PLATE_NUM");
			writer.WriteValue(PlateNum);
			writer.WritePropertyName("OWNER_ID");
			writer.WriteValue(OwnerId);
		}
	}
}
