/*
 * Holds one list entry's data with no logic, tied to its list through SRVY_ListDefinition_Id.
 */
using System;

namespace drarolix.Models.Base
{
    public class SurveyListValues
    {
        public Nullable<int> SRVY_ListValues_Id { get; set; }
        public Nullable<int> SRVY_ListDefinition_Id { get; set; }
        public string ListValues_Code { get; set; }
        public string ListValues_Name { get; set; }
        public string ListValues_DisplayTag { get; set; }
        public Nullable<int> ListValues_Order { get; set; }
        public string ListValues_Obs { get; set; }
        /// <summary>
        /// Status comes as a number and a name; nothing here keeps them in step.
        /// </summary>
        public Nullable<int> ListValues_Status { get; set; }
        public string ListValues_StatusName { get; set; }
    }
}
