/*
 * Extends the base message contract with nullable references to an order line, an order and a
 * route, a coordinate pair, and five paired text and numeric remark slots. Being internal, it is
 * visible only within this assembly.
 */
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
    internal interface IGullyMessage : IDcsMessage
    {
        /// <summary>
        /// Nullable, so a missing reference stays distinct from an id of zero.
        /// </summary>
        int? OrderLineUniqueIdReference { get; set; }

        int? OrderUniqueIdReference { get; set; }

        int? RouteUniqueIdReference { get; set; }

        int? YCoord { get; set; }
        
        int? XCoord { get; set; }

        string Remark1 { get; set; }
        
        string Remark2 { get; set; }
       
        string Remark3 { get; set; }
        
        string Remark4 { get; set; }
       
        string Remark5 { get; set; }
        
        int? RemarkNumber1 { get; set; }
        
        int? RemarkNumber2 { get; set; }
        
        int? RemarkNumber3 { get; set; }
       
        int? RemarkNumber4 { get; set; }
        
        int? RemarkNumber5 { get; set; }
    }
}
