/*
 * Provides extensions that build an APIS PaxModel from a Person and title-case strings. The first
 * name is split into a first and a middle name after a trailing title word is removed.
 */
using System;
using System.Globalization;
using System.Linq;
using Fenvato.Smartpoint.Plugins.APISManager.Models;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.APISManager.Helpers
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// helper function to convert the CMS Pax model to APIS pax models
        /// </summary>
        /// <param name="passenger">A FenvaTo Passenger data model</param>
        /// <returns>The APIS pax model</returns>
        public static PaxModel ParseToPaxModel(this Person passenger)
        {
            // A null passenger still yields an empty PaxModel rather than null.
            var newPassengerModel = new PaxModel();
            if (passenger != null)
            {
                newPassengerModel.Name = passenger.FirstName;
                newPassengerModel.SurName = passenger.LastName;
                newPassengerModel.PassengerNumber = passenger.PassengerNumber;

                // Overwrites the Name set above whenever FirstName has visible text.
                FormatAndAssignPaxFirstAndMiddleName(passenger, newPassengerModel);
            }

            return newPassengerModel;
        }

        public static string FormatCapitalLetter(this string value)
        {
            // The text is lower-cased first because ToTitleCase leaves all-capital words
            // unchanged, so "FRANCE" only becomes "France" this way.
            return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(value.ToLowerInvariant());
        }

        private static void FormatAndAssignPaxFirstAndMiddleName(Person passenger, PaxModel newPassengerModel)
        {
            var formattedFirstName = passenger.FirstName;
            if (!string.IsNullOrWhiteSpace(passenger.FirstName))
            {
                formattedFirstName = GetFormattedFirstName(passenger, formattedFirstName);
                // The last space-separated word becomes the middle name. With "JOHN PAUL MR" and
                // "MR" in the prefixes, the formatted name is "JOHN PAUL", so the middle name is
                // "PAUL".
                var middleName = formattedFirstName.Contains(" ") ? formattedFirstName.Split(' ').LastOrDefault().Trim() : string.Empty;
                var actualFirstName = GetActualFirstName(formattedFirstName, middleName);
                newPassengerModel.Name = actualFirstName;
                newPassengerModel.MiddleName = middleName;
            }
        }

        private static string GetFormattedFirstName(Person passenger, string formattedFirstName)
        {
            var fnLastWord = passenger.FirstName.Split(' ').LastOrDefault();
            // A prefix matches the last word of the first name regardless of case.
            if (passenger.StandardNamePrefixes.Any(x => string.Compare(x.ToUpper(), fnLastWord, StringComparison.OrdinalIgnoreCase).Equals(0)))
            {
                var length = passenger.FirstName.Length - fnLastWord.Length;
                // If the whole first name is the prefix, for example just "MR", the length is zero
                // and the name is kept unchanged.
                formattedFirstName = length > 0 ? passenger.FirstName.Substring(0, length).Trim() : passenger.FirstName;
            }

            return formattedFirstName;
        }

        private static string GetActualFirstName(string formattedFirstName, string middleName)
        {
            // Removes the middle name's length from the end, so "JOHN PAUL" minus "PAUL" leaves
            // "JOHN " and the trim gives "JOHN".
            var actualFirstNameLength = formattedFirstName.Length - middleName.Length;
            if (string.IsNullOrWhiteSpace(middleName))
            {
                return formattedFirstName;
            }

            var actualFirstName = actualFirstNameLength > 0 ? formattedFirstName.Substring(0, actualFirstNameLength).Trim() : formattedFirstName;
            return actualFirstName;
        }
    }
}
