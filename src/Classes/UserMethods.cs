namespace RENVABEX.Classes
{
    class UserMethods
    {
        /// <summary>
        /// Fills the message placeholders {Name}, {Dues}, {Plan}, {Balance}, {NUID} and {MobileNo}
        /// with one customer's values.
        /// </summary>
        public string ReplaceText(string text, string name, string dues, string plan, string balance, string nuid, string mobileNo)
        {
            return text.Replace("{Name}", name)
                .Replace("{Dues}", dues)
                .Replace("{Plan}", plan)
                .Replace("{Balance}", balance)
                .Replace("{NUID}", nuid)
                .Replace("{MobileNo}", mobileNo);
        }
    }
}
