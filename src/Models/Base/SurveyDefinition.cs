/*
 * Holds one survey's data as settable properties with no logic; value-type fields are nullable, so
 * unset fields stay null instead of zero.
 */
using System;

namespace drarolix.Models.Base
{
    public class SurveyDefinition
    {
        public Nullable<int> SRVY_SurveyDefinition_Id { get; set; }
        public string SurveyDefinition_Name { get; set; }
        public Byte[] SurveyDefinition_Image { get; set; }

        public Nullable<DateTime> SurveyDefinition_DateStart { get; set; }
        public Nullable<DateTime> SurveyDefinition_DateFinish { get; set; }

        public Nullable<int> SurveyDefinition_KeepAnonymous { get; set; }

        /// <summary>
        /// Nothing here keeps the type id and its name consistent.
        /// </summary>
        public Nullable<int> SRVY_SurveyType_Id { get; set; }
        public string SRVY_SurveyType_Name { get; set; }

        public string SurveyDefinition_Status { get; set; }

        public string SurveyDefinition_Obs { get; set; }
    }
}
