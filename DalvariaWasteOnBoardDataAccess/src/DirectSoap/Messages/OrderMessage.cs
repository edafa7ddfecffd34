/*
 * Holds one order, every value optional, and converts it to and from XML attributes on a
 * DCS_MESSAGE root element and the properties of a JSON object. Each value sits in a private
 * nullable field behind a plain get/set property. The read methods assign through the properties,
 * while the write methods read the fields directly. Every read and write first hands the reader or
 * writer to the base class StartRead or StartWrite, then handles this message's own values one by
 * one in a single fixed order. JSON output leaves out each null value, and both formats use the
 * same key names except for the truck schedule reference.
 */
using System;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using Newtonsoft.Json;
using JsonReader = Newtonsoft.Json.JsonReader;
using JsonWriter = Newtonsoft.Json.JsonWriter;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
    /// <summary>
    /// Order message.
    /// </summary>
    /// <remarks>
    /// Message Type Number (8)
    /// </remarks>
    [Serializable]
    [XmlRoot("DCS_MESSAGE")]
    [DcsMessage(DcsMessageNumber.Request, DcsMessageType.Command)]
    public class OrderMessage : DcsMessage, IEndMessageWithStart, IHasRouteUniqueIdReference, IHasWasteFlowNumber, IXmlSerializable, IJsonSerializable
    {
        #region Dcs fields

        /// <summary>
        /// Integer values are nullable so an unset value can be told apart from zero, and WriteJson
        /// skips a null one. Hiding the backing fields from the debugger means each value is shown
        /// once, through its property, instead of twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? sequenceNumber, actionCode, routeUniqueIdReference, orderUniqueIdReference, navXCoordinate, navYCoordinate, numberOfOrderLines, disposalSiteNavXCoordinate, disposalSiteNavYCoordinate, xCoord, yCoord, odoMeter;

        /// <summary>
        /// Text values, where null means not set and WriteJson skips it. An empty string is not
        /// null, so WriteJson still writes it as a property with an empty value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string menuString1, menuString2, menuString3, navCityName, navAddressName, routeCode, orderDescription, customerName, customerContactName, contactTelephoneNr, infoLine1, infoLine2, orderNumber, disposalSite, disposalSiteAddress, disposalSiteCity, wasteFlowNumber, debtorNoCustomer, customerAddressName, customerPostalCode, wasteDescription, infoLine3, infoLine4, serviceAdressInfo, secondaryNavCity, secondaryNavStreet, secondaryNavNumber, servicestop, customer, truckScheduleUniqueIdReference, disposalInternalExternal, addresId;

        /// <summary>
        /// Read with the generic ReadNullableEnum helper in both formats. Adding another enum value
        /// to this message therefore means a ReadNullableEnum call with the new type in both read
        /// methods, as well as an entry in both write methods.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MenuIconOption? menuIconOption;

        /// <summary>
        /// Same pattern as the menu icon option: nullable, and read with
        /// ReadNullableEnum&lt;Layout&gt; under the LAYOUT key in XML and JSON alike.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Layout? layout;

        /// <summary>
        /// Stored under the OWN_DISPOSAL key in both formats; when it is null, the key is left out
        /// of the JSON object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OwnDisposal? ownDisposal;

        /// <summary>
        /// The four timestamps take a different route in each format. ReadXml uses
        /// ReadDateTimeAttribute and ReadJson uses ReadNullableTime. WriteJson turns each non-null
        /// value into a string with JsonExtensions.ToJsonString before writing it, so in JSON a
        /// time travels as text rather than as a native date token.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? startTime, endTime, startTimeWindow, endTimeWindow;
        #endregion
        #region IDcsMessage Members

        /// <summary>
        /// SEQUENCE-NR uses hyphens, as do ACTION-CODE, the three MENU-STRING keys and
        /// MENU-ICON-OPTION, while every other key uses underscores. A key typed with the wrong
        /// separator will not match in either format.
        /// </summary>
        public int? SequenceNumber { get { return sequenceNumber; } set { sequenceNumber = value; } }

        public int? ActionCode { get { return actionCode; } set { actionCode = value; } }

        public string MenuString1 { get { return menuString1; } set { menuString1 = value; } }

        public string MenuString2 { get { return menuString2; } set { menuString2 = value; } }

        public string MenuString3 { get { return menuString3; } set { menuString3 = value; } }

        public MenuIconOption? MenuIconOption { get { return menuIconOption; } set { menuIconOption = value; } }

        /// <summary>
        /// The key for this value is ROUTE_UNIQUE_ID in both formats, without the word REFERENCE;
        /// OrderUniqueIdReference follows the same pattern with ORDER_UNIQUE_ID.
        /// </summary>
        public int? RouteUniqueIdReference { get { return routeUniqueIdReference; } set { routeUniqueIdReference = value; } }

        public int? OrderUniqueIdReference { get { return orderUniqueIdReference; } set { orderUniqueIdReference = value; } }

        public string NavCityName { get { return navCityName; } set { navCityName = value; } }

        public string NavAddressName { get { return navAddressName; } set { navAddressName = value; } }

        /// <summary>
        /// Navigation coordinates are plain integers, and no unit or scaling is applied anywhere in
        /// this class. Whatever integer arrives is stored and written back unchanged.
        /// </summary>
        public int? NavXCoordinate { get { return navXCoordinate; } set { navXCoordinate = value; } }

        public int? NavYCoordinate { get { return navYCoordinate; } set { navYCoordinate = value; } }

        public string RouteCode { get { return routeCode; } set { routeCode = value; } }

        public string OrderDescription { get { return orderDescription; } set { orderDescription = value; } }

        public string CustomerName { get { return customerName; } set { customerName = value; } }

        public string CustomerContactName { get { return customerContactName; } set { customerContactName = value; } }

        public string ContactTelephoneNr { get { return contactTelephoneNr; } set { contactTelephoneNr = value; } }

        public string InfoLine1 { get { return infoLine1; } set { infoLine1 = value; } }

        public string InfoLine2 { get { return infoLine2; } set { infoLine2 = value; } }

        public string OrderNumber { get { return orderNumber; } set { orderNumber = value; } }

        public string DisposalSite { get { return disposalSite; } set { disposalSite = value; } }

        public string DisposalSiteAddress { get { return disposalSiteAddress; } set { disposalSiteAddress = value; } }

        public string DisposalSiteCity { get { return disposalSiteCity; } set { disposalSiteCity = value; } }

        /// <summary>
        /// The key is WASTE_FLOW_NR. Though called a number, the value is stored and exchanged as a
        /// string, so leading zeros or letters pass through as they are.
        /// </summary>
        public string WasteFlowNumber { get { return wasteFlowNumber; } set { wasteFlowNumber = value; } }

        public string DebtorNoCustomer { get { return debtorNoCustomer; } set { debtorNoCustomer = value; } }

        public string CustomerAddressName { get { return customerAddressName; } set { customerAddressName = value; } }

        public string CustomerPostalCode { get { return customerPostalCode; } set { customerPostalCode = value; } }

        public string WasteDescription { get { return wasteDescription; } set { wasteDescription = value; } }

        /// <summary>
        /// Only a count is carried: this class reads and writes no order lines of its own, and
        /// nothing here checks the count against any other value.
        /// </summary>
        public int? NumberOfOrderLines { get { return numberOfOrderLines; } set { numberOfOrderLines = value; } }

        public Layout? Layout { get { return layout; } set { layout = value; } }

        public string InfoLine3 { get { return infoLine3; } set { infoLine3 = value; } }

        public string InfoLine4 { get { return infoLine4; } set { infoLine4 = value; } }

        public string ServiceAdressInfo { get { return serviceAdressInfo; } set { serviceAdressInfo = value; } }

        public string SecondaryNavCity { get { return secondaryNavCity; } set { secondaryNavCity = value; } }

        public string SecondaryNavStreet { get { return secondaryNavStreet; } set { secondaryNavStreet = value; } }

        public string SecondaryNavNumber { get { return secondaryNavNumber; } set { secondaryNavNumber = value; } }

        public OwnDisposal? OwnDisposal { get { return ownDisposal; } set { ownDisposal = value; } }

        public string Servicestop { get { return servicestop; } set { servicestop = value; } }

        public string Customer { get { return customer; } set { customer = value; } }

        /// <summary>
        /// StartTime, EndTime, StartTimeWindow and EndTimeWindow are independent values. Nothing in
        /// this class checks that a start lies before its end or that a time falls inside its
        /// window.
        /// </summary>
        public DateTime? StartTime { get { return startTime; } set { startTime = value; } }

        public DateTime? EndTime { get { return endTime; } set { endTime = value; } }

        public DateTime? StartTimeWindow { get { return startTimeWindow; } set { startTimeWindow = value; } }

        public DateTime? EndTimeWindow { get { return endTimeWindow; } set { endTimeWindow = value; } }

        /// <summary>
        /// The disposal site coordinates are separate from NavXCoordinate/NavYCoordinate and from
        /// XCoord/YCoord. Each pair is read and written on its own, and nothing here ties the pairs
        /// together.
        /// </summary>
        public int? DisposalSiteNavXCoordinate { get { return disposalSiteNavXCoordinate; } set { disposalSiteNavXCoordinate = value; } }

        public int? DisposalSiteNavYCoordinate { get { return disposalSiteNavYCoordinate; } set { disposalSiteNavYCoordinate = value; } }

        public int? XCoord { get { return xCoord; } set { xCoord = value; } }

        public int? YCoord { get { return yCoord; } set { yCoord = value; } }

        /// <summary>
        /// A plain integer under the ODOMETER key; this class stores and writes it without checking
        /// its range or sign.
        /// </summary>
        public int? OdoMeter { get { return odoMeter; } set { odoMeter = value; } }

        /// <summary>
        /// Unlike the other unique id references, this one is a string. Its key differs by format:
        /// truckscheduleuniqueid in lower case for XML and TRUCK_SCHEDULE_UNIQUEID_REFERENCE for
        /// JSON, so renaming one key does not rename the other.
        /// </summary>
        public string TruckScheduleUniqueIdReference { get { return truckScheduleUniqueIdReference; } set { truckScheduleUniqueIdReference = value; } }

        public string DisposalInternalExternal { get { return disposalInternalExternal; } set { disposalInternalExternal = value; } }

        /// <summary>
        /// Exchanged under the key ADDR_ID in both formats.
        /// </summary>
        public string AddresId { get { return addresId; } set { addresId = value; } }
        #endregion

        #region IXmlSerializable members

        /// <summary>
        /// Implemented explicitly, so it is reached only through the IXmlSerializable interface, as
        /// XmlSerializer does for such types, and not as a public method of the class.
        /// </summary>
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // Runs before any of this class's own attributes are read, just as StartWrite comes
            // first in WriteXml. The attribute reads that follow are listed in the same order as
            // the writes in WriteXml.
            StartRead(reader, false);

            // This value and ActionCode are read with ReadIntAttribute, not the
            // ReadNullableIntAttribute helper used for the other integer values, although both
            // properties are still int?.
            SequenceNumber = reader.ReadIntAttribute("SEQUENCE-NR");
            ActionCode = reader.ReadIntAttribute("ACTION-CODE");
            MenuString1 = reader.ReadStringAttribute("MENU-STRING1");
            MenuString2 = reader.ReadStringAttribute("MENU-STRING2");
            MenuString3 = reader.ReadStringAttribute("MENU-STRING3");
            // Enum attributes go through the generic ReadNullableEnum helper with the enum type as
            // the type argument. ReadJson uses a helper of the same name with no key, because
            // there the property name has already been matched.
            MenuIconOption = reader.ReadNullableEnum<MenuIconOption>("MENU-ICON-OPTION");
            // From here on, every integer value in this method is read with
            // ReadNullableIntAttribute.
            RouteUniqueIdReference = reader.ReadNullableIntAttribute("ROUTE_UNIQUE_ID");
            OrderUniqueIdReference = reader.ReadNullableIntAttribute("ORDER_UNIQUE_ID");
            NavCityName = reader.ReadStringAttribute("NAV_CITY_NAME");
            NavAddressName = reader.ReadStringAttribute("NAV_ADDRESS_NAME");
            NavXCoordinate = reader.ReadNullableIntAttribute("NAV_XCOORDINATE");
            NavYCoordinate = reader.ReadNullableIntAttribute("NAV_YCOORDINATE");
            RouteCode = reader.ReadStringAttribute("ROUTE_CODE");
            OrderDescription = reader.ReadStringAttribute("ORDER_DESCRIPTION");
            CustomerName = reader.ReadStringAttribute("CUSTOMER_NAME");
            CustomerContactName = reader.ReadStringAttribute("CUSTOMER_CONTACT_NAME");
            ContactTelephoneNr = reader.ReadStringAttribute("CONTACT_TELEPHONE_NR");
            InfoLine1 = reader.ReadStringAttribute("INFO_LINE_1");
            InfoLine2 = reader.ReadStringAttribute("INFO_LINE_2");
            OrderNumber = reader.ReadStringAttribute("ORDER_NUMBER");
            DisposalSite = reader.ReadStringAttribute("DISPOSAL_SITE");
            DisposalSiteAddress = reader.ReadStringAttribute("DISPOSAL_SITE_ADDRESS");
            DisposalSiteCity = reader.ReadStringAttribute("DISPOSAL_SITE_CITY");
            WasteFlowNumber = reader.ReadStringAttribute("WASTE_FLOW_NR");
            DebtorNoCustomer = reader.ReadStringAttribute("DEBTOR_NO_CUSTOMER");
            CustomerAddressName = reader.ReadStringAttribute("CUSTOMER_ADDRESS_NAME");
            CustomerPostalCode = reader.ReadStringAttribute("CUSTOMER_POSTAL_CODE");
            WasteDescription = reader.ReadStringAttribute("WASTE_DESCRIPTION");
            NumberOfOrderLines = reader.ReadNullableIntAttribute("NUMBER_OF_ORDER_LINES");
            Layout = reader.ReadNullableEnum<Layout>("LAYOUT");
            InfoLine3 = reader.ReadStringAttribute("INFO_LINE_3");
            InfoLine4 = reader.ReadStringAttribute("INFO_LINE_4");
            ServiceAdressInfo = reader.ReadStringAttribute("SERVICE_ADRESS_INFO");
            SecondaryNavCity = reader.ReadStringAttribute("SECONDARY_NAV_CITY");
            SecondaryNavStreet = reader.ReadStringAttribute("SECONDARY_NAV_STREET");
            SecondaryNavNumber = reader.ReadStringAttribute("SECONDARY_NAV_NUMBER");
            OwnDisposal = reader.ReadNullableEnum<OwnDisposal>("OWN_DISPOSAL");
            Servicestop = reader.ReadStringAttribute("SERVICESTOP");
            Customer = reader.ReadStringAttribute("CUSTOMER");
            // Time attributes use ReadDateTimeAttribute, and the result is assigned to a DateTime?
            // property.
            StartTime = reader.ReadDateTimeAttribute("START_TIME");
            EndTime = reader.ReadDateTimeAttribute("END_TIME");
            StartTimeWindow = reader.ReadDateTimeAttribute("START_TIME_WINDOW");
            EndTimeWindow = reader.ReadDateTimeAttribute("END_TIME_WINDOW");
            DisposalSiteNavXCoordinate = reader.ReadNullableIntAttribute("DISPOSAL_SITE_NAV_XCOORDINATE");
            DisposalSiteNavYCoordinate = reader.ReadNullableIntAttribute("DISPOSAL_SITE_NAV_YCOORDINATE");
            XCoord = reader.ReadNullableIntAttribute("XCOORD");
            YCoord = reader.ReadNullableIntAttribute("YCOORD");
            OdoMeter = reader.ReadNullableIntAttribute("ODOMETER");
            // The only lower-case key in this method. XML attribute names are case-sensitive, so
            // an attribute spelled TRUCKSCHEDULEUNIQUEID would not be found.
            TruckScheduleUniqueIdReference = reader.ReadStringAttribute("truckscheduleuniqueid");
            DisposalInternalExternal = reader.ReadStringAttribute("DISPOSAL_INTERNAL_EXTERNAL");
            // The last value read. It also ends the list in WriteXml, ReadJson and WriteJson,
            // which keeps the four member lists easy to compare when a value is added.
            AddresId = reader.ReadStringAttribute("ADDR_ID");
        }

        /// <summary>
        /// Writes the base part of the message through StartWrite, then makes one WriteAttribute
        /// call for each value, using the same keys and order as ReadXml.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            // Comes before the attribute writes. XmlWriter accepts attributes only while an
            // element start tag is still open, so no element content may be written ahead of them.
            StartWrite(writer);

            // The writes use the backing fields, not the properties, so a property getter that
            // computed a value would not change the XML output.
            writer.WriteAttribute("SEQUENCE-NR", sequenceNumber);
            writer.WriteAttribute("ACTION-CODE", actionCode);
            writer.WriteAttribute("MENU-STRING1", menuString1);
            writer.WriteAttribute("MENU-STRING2", menuString2);
            writer.WriteAttribute("MENU-STRING3", menuString3);
            // Nullable enums and integers are handed to WriteAttribute as they are; how a null
            // value is rendered is left to that overload.
            writer.WriteAttribute("MENU-ICON-OPTION", menuIconOption);
            writer.WriteAttribute("ROUTE_UNIQUE_ID", routeUniqueIdReference);
            writer.WriteAttribute("ORDER_UNIQUE_ID", orderUniqueIdReference);
            writer.WriteAttribute("NAV_CITY_NAME", navCityName);
            writer.WriteAttribute("NAV_ADDRESS_NAME", navAddressName);
            writer.WriteAttribute("NAV_XCOORDINATE", navXCoordinate);
            writer.WriteAttribute("NAV_YCOORDINATE", navYCoordinate);
            writer.WriteAttribute("ROUTE_CODE", routeCode);
            writer.WriteAttribute("ORDER_DESCRIPTION", orderDescription);
            writer.WriteAttribute("CUSTOMER_NAME", customerName);
            writer.WriteAttribute("CUSTOMER_CONTACT_NAME", customerContactName);
            writer.WriteAttribute("CONTACT_TELEPHONE_NR", contactTelephoneNr);
            writer.WriteAttribute("INFO_LINE_1", infoLine1);
            writer.WriteAttribute("INFO_LINE_2", infoLine2);
            writer.WriteAttribute("ORDER_NUMBER", orderNumber);
            writer.WriteAttribute("DISPOSAL_SITE", disposalSite);
            writer.WriteAttribute("DISPOSAL_SITE_ADDRESS", disposalSiteAddress);
            writer.WriteAttribute("DISPOSAL_SITE_CITY", disposalSiteCity);
            writer.WriteAttribute("WASTE_FLOW_NR", wasteFlowNumber);
            writer.WriteAttribute("DEBTOR_NO_CUSTOMER", debtorNoCustomer);
            writer.WriteAttribute("CUSTOMER_ADDRESS_NAME", customerAddressName);
            writer.WriteAttribute("CUSTOMER_POSTAL_CODE", customerPostalCode);
            writer.WriteAttribute("WASTE_DESCRIPTION", wasteDescription);
            writer.WriteAttribute("NUMBER_OF_ORDER_LINES", numberOfOrderLines);
            writer.WriteAttribute("LAYOUT", layout);
            writer.WriteAttribute("INFO_LINE_3", infoLine3);
            writer.WriteAttribute("INFO_LINE_4", infoLine4);
            writer.WriteAttribute("SERVICE_ADRESS_INFO", serviceAdressInfo);
            writer.WriteAttribute("SECONDARY_NAV_CITY", secondaryNavCity);
            writer.WriteAttribute("SECONDARY_NAV_STREET", secondaryNavStreet);
            writer.WriteAttribute("SECONDARY_NAV_NUMBER", secondaryNavNumber);
            writer.WriteAttribute("OWN_DISPOSAL", ownDisposal);
            writer.WriteAttribute("SERVICESTOP", servicestop);
            writer.WriteAttribute("CUSTOMER", customer);
            // Time values are passed to WriteAttribute as DateTime?, so their text form in XML
            // comes from that overload, while ReadXml reads them back with ReadDateTimeAttribute.
            writer.WriteAttribute("START_TIME", startTime);
            writer.WriteAttribute("END_TIME", endTime);
            writer.WriteAttribute("START_TIME_WINDOW", startTimeWindow);
            writer.WriteAttribute("END_TIME_WINDOW", endTimeWindow);
            writer.WriteAttribute("DISPOSAL_SITE_NAV_XCOORDINATE", disposalSiteNavXCoordinate);
            writer.WriteAttribute("DISPOSAL_SITE_NAV_YCOORDINATE", disposalSiteNavYCoordinate);
            writer.WriteAttribute("XCOORD", xCoord);
            writer.WriteAttribute("YCOORD", yCoord);
            writer.WriteAttribute("ODOMETER", odoMeter);
            // Written under the lower-case key that ReadXml expects, while WriteJson uses a
            // different key for the same field.
            writer.WriteAttribute("truckscheduleuniqueid", truckScheduleUniqueIdReference);
            writer.WriteAttribute("DISPOSAL_INTERNAL_EXTERNAL", disposalInternalExternal);
            writer.WriteAttribute("ADDR_ID", addresId);
        }

        #endregion

        #region IJsonSerializable Members

        /// <summary>
        /// Fills the message from a JSON object one property at a time, until a token other than a
        /// property name is met.
        /// </summary>
        void IJsonSerializable.ReadJson(JsonReader reader)
        {
            // Set by StartRead. When it comes back false, the loop body does not run and none of
            // this class's values are set.
            bool onRoot;
            var isEmpty = StartRead(reader, false, out onRoot);

            // onRoot is checked before Read, so once the default case clears it, the loop stops
            // without consuming another token. Read returning false at the end of input also stops
            // the loop.
            while (onRoot && reader.Read())
            {
                switch (reader.TokenType)
                {
                    case JsonToken.PropertyName:
                        // The property name selects the field. Each case reads the value with a
                        // typed helper and assigns it through the property; a name that has no
                        // case here matches nothing, and no value is read for it.
                        switch ((string)reader.Value)
                        {
                            // Example: for {"SEQUENCE-NR":5,"ROUTE_CODE":"A"}, this case sets
                            // SequenceNumber to 5 and the ROUTE_CODE case sets RouteCode to "A".
                            // The closing brace then reaches the default case.
                            case "SEQUENCE-NR": SequenceNumber = reader.ReadNullableInt(); break;
                            case "ACTION-CODE": ActionCode = reader.ReadNullableInt(); break;
                            case "MENU-STRING1": MenuString1 = reader.ReadString(); break;
                            case "MENU-STRING2": MenuString2 = reader.ReadString(); break;
                            case "MENU-STRING3": MenuString3 = reader.ReadString(); break;
                            case "MENU-ICON-OPTION": MenuIconOption = reader.ReadNullableEnum<MenuIconOption>(); break;
                            case "ROUTE_UNIQUE_ID": RouteUniqueIdReference = reader.ReadNullableInt(); break;
                            case "ORDER_UNIQUE_ID": OrderUniqueIdReference = reader.ReadNullableInt(); break;
                            case "NAV_CITY_NAME": NavCityName = reader.ReadString(); break;
                            case "NAV_ADDRESS_NAME": NavAddressName = reader.ReadString(); break;
                            case "NAV_XCOORDINATE": NavXCoordinate = reader.ReadNullableInt(); break;
                            case "NAV_YCOORDINATE": NavYCoordinate = reader.ReadNullableInt(); break;
                            case "ROUTE_CODE": RouteCode = reader.ReadString(); break;
                            case "ORDER_DESCRIPTION": OrderDescription = reader.ReadString(); break;
                            case "CUSTOMER_NAME": CustomerName = reader.ReadString(); break;
                            case "CUSTOMER_CONTACT_NAME": CustomerContactName = reader.ReadString(); break;
                            case "CONTACT_TELEPHONE_NR": ContactTelephoneNr = reader.ReadString(); break;
                            case "INFO_LINE_1": InfoLine1 = reader.ReadString(); break;
                            case "INFO_LINE_2": InfoLine2 = reader.ReadString(); break;
                            case "ORDER_NUMBER": OrderNumber = reader.ReadString(); break;
                            case "DISPOSAL_SITE": DisposalSite = reader.ReadString(); break;
                            case "DISPOSAL_SITE_ADDRESS": DisposalSiteAddress = reader.ReadString(); break;
                            case "DISPOSAL_SITE_CITY": DisposalSiteCity = reader.ReadString(); break;
                            case "WASTE_FLOW_NR": WasteFlowNumber = reader.ReadString(); break;
                            case "DEBTOR_NO_CUSTOMER": DebtorNoCustomer = reader.ReadString(); break;
                            case "CUSTOMER_ADDRESS_NAME": CustomerAddressName = reader.ReadString(); break;
                            case "CUSTOMER_POSTAL_CODE": CustomerPostalCode = reader.ReadString(); break;
                            case "WASTE_DESCRIPTION": WasteDescription = reader.ReadString(); break;
                            case "NUMBER_OF_ORDER_LINES": NumberOfOrderLines = reader.ReadNullableInt(); break;
                            case "LAYOUT": Layout = reader.ReadNullableEnum<Layout>(); break;
                            case "INFO_LINE_3": InfoLine3 = reader.ReadString(); break;
                            case "INFO_LINE_4": InfoLine4 = reader.ReadString(); break;
                            case "SERVICE_ADRESS_INFO": ServiceAdressInfo = reader.ReadString(); break;
                            case "SECONDARY_NAV_CITY": SecondaryNavCity = reader.ReadString(); break;
                            case "SECONDARY_NAV_STREET": SecondaryNavStreet = reader.ReadString(); break;
                            case "SECONDARY_NAV_NUMBER": SecondaryNavNumber = reader.ReadString(); break;
                            case "OWN_DISPOSAL": OwnDisposal = reader.ReadNullableEnum<OwnDisposal>(); break;
                            case "SERVICESTOP": Servicestop = reader.ReadString(); break;
                            case "CUSTOMER": Customer = reader.ReadString(); break;
                            // Times are read with ReadNullableTime, while WriteJson writes them as
                            // text made by JsonExtensions.ToJsonString, so the two must agree on
                            // the text format for a written message to read back.
                            case "START_TIME": StartTime = reader.ReadNullableTime(); break;
                            case "END_TIME": EndTime = reader.ReadNullableTime(); break;
                            case "START_TIME_WINDOW": StartTimeWindow = reader.ReadNullableTime(); break;
                            case "END_TIME_WINDOW": EndTimeWindow = reader.ReadNullableTime(); break;
                            case "DISPOSAL_SITE_NAV_XCOORDINATE": DisposalSiteNavXCoordinate = reader.ReadNullableInt(); break;
                            case "DISPOSAL_SITE_NAV_YCOORDINATE": DisposalSiteNavYCoordinate = reader.ReadNullableInt(); break;
                            case "XCOORD": XCoord = reader.ReadNullableInt(); break;
                            case "YCOORD": YCoord = reader.ReadNullableInt(); break;
                            case "ODOMETER": OdoMeter = reader.ReadNullableInt(); break;
                            // The JSON key for the truck schedule reference, which is not the
                            // lower-case key that ReadXml uses.
                            case "TRUCK_SCHEDULE_UNIQUEID_REFERENCE": TruckScheduleUniqueIdReference = reader.ReadString(); break;
                            case "DISPOSAL_INTERNAL_EXTERNAL": DisposalInternalExternal = reader.ReadString(); break;
                            case "ADDR_ID": AddresId = reader.ReadString(); break;
                        }

                        break;

                    // Any other token type, such as the end of the object, ends reading by
                    // clearing onRoot.
                    default:
                        onRoot = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the base part through StartWrite, then one property for each value that is set.
        /// Example: with only SequenceNumber = 5 and RouteCode = "A", the object gains just
        /// SEQUENCE-NR: 5 and ROUTE_CODE: "A", in that order.
        /// </summary>
        void IJsonSerializable.WriteJson(JsonWriter writer)
        {
            // Comes first, so the base part precedes this class's own properties in the output.
            StartWrite(writer);

            // Each value is guarded by a null check, so unset values are omitted rather than
            // written as JSON null. ReadJson then finds no property for them and leaves those
            // fields as they were.
            if (sequenceNumber != null)
            {
                writer.WritePropertyName("SEQUENCE-NR");
                writer.WriteValue(sequenceNumber);
            }

            if (actionCode != null)
            {
                writer.WritePropertyName("ACTION-CODE");
                writer.WriteValue(actionCode);
            }

            if (menuString1 != null)
            {
                writer.WritePropertyName("MENU-STRING1");
                writer.WriteValue(menuString1);
            }

            if (menuString2 != null)
            {
                writer.WritePropertyName("MENU-STRING2");
                writer.WriteValue(menuString2);
            }

            if (menuString3 != null)
            {
                writer.WritePropertyName("MENU-STRING3");
                writer.WriteValue(menuString3);
            }

            // Nullable enum fields go to WriteValue as objects, so their JSON form follows the
            // JSON writer's handling of enum values. ReadJson reads them back with
            // ReadNullableEnum.
            if (menuIconOption != null)
            {
                writer.WritePropertyName("MENU-ICON-OPTION");
                writer.WriteValue(menuIconOption);
            }

            if (routeUniqueIdReference != null)
            {
                writer.WritePropertyName("ROUTE_UNIQUE_ID");
                writer.WriteValue(routeUniqueIdReference);
            }

            if (orderUniqueIdReference != null)
            {
                writer.WritePropertyName("ORDER_UNIQUE_ID");
                writer.WriteValue(orderUniqueIdReference);
            }

            if (navCityName != null)
            {
                writer.WritePropertyName("NAV_CITY_NAME");
                writer.WriteValue(navCityName);
            }

            if (navAddressName != null)
            {
                writer.WritePropertyName("NAV_ADDRESS_NAME");
                writer.WriteValue(navAddressName);
            }

            if (navXCoordinate != null)
            {
                writer.WritePropertyName("NAV_XCOORDINATE");
                writer.WriteValue(navXCoordinate);
            }

            if (navYCoordinate != null)
            {
                writer.WritePropertyName("NAV_YCOORDINATE");
                writer.WriteValue(navYCoordinate);
            }

            if (routeCode != null)
            {
                writer.WritePropertyName("ROUTE_CODE");
                writer.WriteValue(routeCode);
            }

            if (orderDescription != null)
            {
                writer.WritePropertyName("ORDER_DESCRIPTION");
                writer.WriteValue(orderDescription);
            }

            if (customerName != null)
            {
                writer.WritePropertyName("CUSTOMER_NAME");
                writer.WriteValue(customerName);
            }

            if (customerContactName != null)
            {
                writer.WritePropertyName("CUSTOMER_CONTACT_NAME");
                writer.WriteValue(customerContactName);
            }

            if (contactTelephoneNr != null)
            {
                writer.WritePropertyName("CONTACT_TELEPHONE_NR");
                writer.WriteValue(contactTelephoneNr);
            }

            if (infoLine1 != null)
            {
                writer.WritePropertyName("INFO_LINE_1");
                writer.WriteValue(infoLine1);
            }

            if (infoLine2 != null)
            {
                writer.WritePropertyName("INFO_LINE_2");
                writer.WriteValue(infoLine2);
            }

            if (orderNumber != null)
            {
                writer.WritePropertyName("ORDER_NUMBER");
                writer.WriteValue(orderNumber);
            }

            if (disposalSite != null)
            {
                writer.WritePropertyName("DISPOSAL_SITE");
                writer.WriteValue(disposalSite);
            }

            if (disposalSiteAddress != null)
            {
                writer.WritePropertyName("DISPOSAL_SITE_ADDRESS");
                writer.WriteValue(disposalSiteAddress);
            }

            if (disposalSiteCity != null)
            {
                writer.WritePropertyName("DISPOSAL_SITE_CITY");
                writer.WriteValue(disposalSiteCity);
            }

            if (wasteFlowNumber != null)
            {
                writer.WritePropertyName("WASTE_FLOW_NR");
                writer.WriteValue(wasteFlowNumber);
            }

            if (debtorNoCustomer != null)
            {
                writer.WritePropertyName("DEBTOR_NO_CUSTOMER");
                writer.WriteValue(debtorNoCustomer);
            }

            if (customerAddressName != null)
            {
                writer.WritePropertyName("CUSTOMER_ADDRESS_NAME");
                writer.WriteValue(customerAddressName);
            }

            if (customerPostalCode != null)
            {
                writer.WritePropertyName("CUSTOMER_POSTAL_CODE");
                writer.WriteValue(customerPostalCode);
            }

            if (wasteDescription != null)
            {
                writer.WritePropertyName("WASTE_DESCRIPTION");
                writer.WriteValue(wasteDescription);
            }

            if (numberOfOrderLines != null)
            {
                writer.WritePropertyName("NUMBER_OF_ORDER_LINES");
                writer.WriteValue(numberOfOrderLines);
            }

            if (layout != null)
            {
                writer.WritePropertyName("LAYOUT");
                writer.WriteValue(layout);
            }

            if (infoLine3 != null)
            {
                writer.WritePropertyName("INFO_LINE_3");
                writer.WriteValue(infoLine3);
            }

            if (infoLine4 != null)
            {
                writer.WritePropertyName("INFO_LINE_4");
                writer.WriteValue(infoLine4);
            }

            if (serviceAdressInfo != null)
            {
                writer.WritePropertyName("SERVICE_ADRESS_INFO");
                writer.WriteValue(serviceAdressInfo);
            }

            if (secondaryNavCity != null)
            {
                writer.WritePropertyName("SECONDARY_NAV_CITY");
                writer.WriteValue(secondaryNavCity);
            }

            if (secondaryNavStreet != null)
            {
                writer.WritePropertyName("SECONDARY_NAV_STREET");
                writer.WriteValue(secondaryNavStreet);
            }

            if (secondaryNavNumber != null)
            {
                writer.WritePropertyName("SECONDARY_NAV_NUMBER");
                writer.WriteValue(secondaryNavNumber);
            }

            if (ownDisposal != null)
            {
                writer.WritePropertyName("OWN_DISPOSAL");
                writer.WriteValue(ownDisposal);
            }

            if (servicestop != null)
            {
                writer.WritePropertyName("SERVICESTOP");
                writer.WriteValue(servicestop);
            }

            if (customer != null)
            {
                writer.WritePropertyName("CUSTOMER");
                writer.WriteValue(customer);
            }

            if (startTime != null)
            {
                writer.WritePropertyName("START_TIME");
                // The cast cannot fail, because the null check above ensures a value. The time is
                // turned into a string first, so it is written as text, not as a JSON date token.
                writer.WriteValue(JsonExtensions.ToJsonString((DateTime)startTime));
            }

            if (endTime != null)
            {
                writer.WritePropertyName("END_TIME");
                writer.WriteValue(JsonExtensions.ToJsonString((DateTime)endTime));
            }

            if (startTimeWindow != null)
            {
                writer.WritePropertyName("START_TIME_WINDOW");
                writer.WriteValue(JsonExtensions.ToJsonString((DateTime)startTimeWindow));
            }

            if (endTimeWindow != null)
            {
                writer.WritePropertyName("END_TIME_WINDOW");
                writer.WriteValue(JsonExtensions.ToJsonString((DateTime)endTimeWindow));
            }

            if (disposalSiteNavXCoordinate != null)
            {
                writer.WritePropertyName("DISPOSAL_SITE_NAV_XCOORDINATE");
                writer.WriteValue(disposalSiteNavXCoordinate);
            }

            if (disposalSiteNavYCoordinate != null)
            {
                writer.WritePropertyName("DISPOSAL_SITE_NAV_YCOORDINATE");
                writer.WriteValue(disposalSiteNavYCoordinate);
            }

            if (xCoord != null)
            {
                writer.WritePropertyName("XCOORD");
                writer.WriteValue(xCoord);
            }

            if (yCoord != null)
            {
                writer.WritePropertyName("YCOORD");
                writer.WriteValue(yCoord);
            }

            if (odoMeter != null)
            {
                writer.WritePropertyName("ODOMETER");
                writer.WriteValue(odoMeter);
            }

            if (truckScheduleUniqueIdReference != null)
            {
                // Written under the JSON-only key that ReadJson matches; WriteXml uses a different
                // key for the same field.
                writer.WritePropertyName("TRUCK_SCHEDULE_UNIQUEID_REFERENCE");
                writer.WriteValue(truckScheduleUniqueIdReference);
            }

            if (disposalInternalExternal != null)
            {
                writer.WritePropertyName("DISPOSAL_INTERNAL_EXTERNAL");
                writer.WriteValue(disposalInternalExternal);
            }

            if (addresId != null)
            {
                writer.WritePropertyName("ADDR_ID");
                writer.WriteValue(addresId);
            }
        }

        #endregion

    }
}
