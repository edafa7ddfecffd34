/*
 * Extends Job with the dangerous-goods and waste-tracking details of a liquid waste job: hazard
 * classification and packing, consignor, waste composition and treatment, consignee receipt with
 * signatures, and transporter data. Most values are plain settable properties, and the two Has
 * flags are computed from their text fields on each read.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using Dalvaria.WasteOnBoard.Model.Attachment;

namespace Dalvaria.WasteOnBoard.Model.Liquid
{
    [Serializable]
    public class LiquidJob : Job
    {
        public LiquidJob()
        {
        }

        public bool IsDangerousGoods { get; set; }

        public string ProperShippingName { get; set; }

        public string HazWasteDocketNum { get; set; }

        public string HazWasteClass { get; set; }

        public string HazWasteSubsidiaryRisk { get; set; }

        public string HazWasteType { get; set; }

        public string HazWasteUNNumber { get; set; }

        public string PackingType { get; set; }

        public string HazWastePackCode { get; set; }

        public int HazWasteNumOfPacks { get; set; }

        public string HazWasteChemCode { get; set; }

        public string SpecialHandlingInfo { get; set; }

        public string WasteAnzsicCode { get; set; }

        public float AggregateNetQuantity { get; set; }

        public string ConsignorName { get; set; }

        public string ConsignorAddress { get; set; }

        public string ConsignorLicenseNumber { get; set; }

        public string ConsignorPhoneNumber { get; set; }

        public string WasteOriginCode { get; set; }

        public string WasteCode { get; set; }

        /// <summary>
        /// A public field rather than a property, and nothing here assigns it, so it stays null
        /// until a caller sets a list.
        /// </summary>
        public List<string> ContaminateCodes;

        public float WasteQtyBookded { get; set; }

        public string WasteQtyBookdedUom { get; set; }

        public string WasteAppearance { get; set; }

        public string TreatmentProposed	{ get; set; }

        public string TreatmentGiven { get; set; }

        /// <summary>
        /// Nothing here keeps WasteCompCodes and WasteCompPercent the same length; both are fields
        /// that start null.
        /// </summary>
        public List<string> WasteCompCodes;

        public List<int> WasteCompPercent;

        public float QuantityReceived { get; set; }

        /// <summary>
        /// Not nullable, so an unset receipt date reads as DateTime.MinValue.
        /// </summary>
        public DateTime DateReceivedByConsignee { get; set; }

        /// <summary>
        /// Both signatures start null until a caller assigns one.
        /// </summary>
        private Dalvaria.WasteOnBoard.Model.Attachment.Signature m_driverSignature = null;
        public Dalvaria.WasteOnBoard.Model.Attachment.Signature DriverSignature
        { 
            get {return m_driverSignature; }
            set {m_driverSignature = value; }
        }

        private Dalvaria.WasteOnBoard.Model.Attachment.Signature m_consigneeSignature = null;
        public Dalvaria.WasteOnBoard.Model.Attachment.Signature ConsigneeSignature
        { 
            get {return m_consigneeSignature; }
            set {m_consigneeSignature = value; }
        }

        public string ConsigneeRepresentativeName { get; set; }

        public string ConsigneeName { get; set; }

        public string ConsigneeAddress { get; set; }

        public string ConsigneeLicenseNum { get; set; }

        public string ConsigneeContactNum { get; set; }

        public string RegulatedWasteCode { get; set; }

        public string TransporterCompanyName { get; set; }

        public string TransporterAddress { get; set; }

        public string TransportType { get; set; }

        public string TransporterWasteCarrierNum { get; set; }

        public string TransporterCompanyPhone { get; set; }

        public string SpecialEquipments { get; set; }
        /// <summary>
        /// True for any non-empty text, even whitespace; for example, " " gives true and null or ""
        /// give false.
        /// </summary>
        public bool HasSpecialEquiptments { get { return !string.IsNullOrEmpty(SpecialEquipments); } }
        public string AdditionalHelpers { get; set; }
        /// <summary>
        /// Follows the same rule as HasSpecialEquiptments, applied to AdditionalHelpers.
        /// </summary>
        public bool HasAdditionalHelpers { get { return !string.IsNullOrEmpty(AdditionalHelpers); } }
    }
}
