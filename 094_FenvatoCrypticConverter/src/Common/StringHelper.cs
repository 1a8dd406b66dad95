/*
 * Expands number selections typed in cryptic entries into a list of strings, one per selected
 * number. Both parsers split the text into tokens, expand ranges in full, and check that single
 * numbers keep rising. Any malformed part throws a plain Exception with an uppercase message.
 */
using System.Collections.ObjectModel;
using System;

namespace Fenvato.CrypticConverter.Common
{
   
		/// <summary>
		/// Defines the <see cref="StringHelper" />
		/// </summary>
		internal class StringHelper
		{
			/// <summary>
			/// The ParseDotsAndDashesSelectionString.
			/// </summary>
			/// <param name="stringToParse">The stringToParse<see cref="string"/>.</param>
			/// <returns>The <see cref="Collection{string}"/>.</returns>
			public static Collection<string> ParseDotsAndDashesSelectionString(string stringToParse)
			{

				var returnLines = new Collection<string>();
				// Dots and pluses both separate tokens. Empty tokens from leading, trailing or
				// doubled separators are skipped, so an empty string yields an empty collection.
				string[] separateTokens = stringToParse.Split('.', '+');
				int lastIndex = 0;
				foreach(string token in separateTokens)
				{
					if(!String.IsNullOrEmpty(token))
					{
						// A range token has the form first-last, and the last number may carry
						// *suffix or **suffix, which is copied onto every number. Example: 3-5**A
						// gives 3**A, 4**A, 5**A, and 1.3-5*A gives 1, 3*A, 4*A, 5*A.
						if(token.IndexOf("-") != -1)
						{
							string[] dashParts = token.Split('-');
							if(dashParts.Length != 2) throw new Exception("INVALID OR UNSUPPORTED FORMAT: " + stringToParse);
							string firstNumber = dashParts[0];
							string secondNumber = dashParts[1];
							string optionalAppend = string.Empty;
							string splitter = "*";
							if(secondNumber.IndexOf("*") != -1)
							{
								string[] splitParts = null;
								if(secondNumber.IndexOf("**") != -1)
								{
									// Collapsing ** to * lets a single Split on * separate the
									// number from the suffix, while splitter remembers which
									// marker to write back.
									secondNumber = secondNumber.Replace("**", "*");
									splitter = "**";
								}
								splitParts = secondNumber.Split('*');
								if(splitParts.Length != 2) throw new Exception("INVALID RANGE OF NUMBERS SPECIFIED: " + stringToParse);
								secondNumber = splitParts[0];
								optionalAppend = splitParts[1];
							}

							int firstNo = 0;
							int secondNo = 0;
							if(!int.TryParse(firstNumber, out firstNo) || !int.TryParse(secondNumber, out secondNo))
								throw new Exception("INVALID RANGE OF NUMBERS SPECIFIED");
							// The end must be above the start, so 3-3 and 5-3 are rejected.
							if(secondNo <= firstNo) throw new Exception("INVALID RANGE OF NUMBERS SPECIFIED");
							for(int i = firstNo; i <= secondNo; i++)
							{
								string toBeAdded = string.Empty;
								if(!string.IsNullOrEmpty(optionalAppend))
								{
									toBeAdded = i.ToString() + splitter + optionalAppend;
								}
								else
								{
									toBeAdded = i.ToString();
								}
								returnLines.Add(toBeAdded);
							}

							// Later single numbers must exceed the range end.
							lastIndex = secondNo;
						}
						else
						{
							// For a single token, only the part before * is checked, but the token
							// is added unchanged, suffix included. It must be greater than the
							// previous number, so 1.1 and 5-7.6 both throw.
							string modifiedToken = token;
							if(token.IndexOf("*") != -1)
							{
								modifiedToken = token.Split('*')[0];
							}
							int tokenValue = 0;
							if(!int.TryParse(modifiedToken, out tokenValue) || tokenValue <= lastIndex)
								throw new Exception("INVALID RANGE OF NUMBERS SPECIFIED");
							returnLines.Add(token);
							lastIndex = tokenValue;
						}
					}
				}
				return returnLines;
			}

			/// <summary>
			/// The ParsePlusesAndAstersisksSelectionString.
			/// </summary>
			/// <param name="stringToParse">The stringToParse<see cref="string"/>.</param>
			/// <returns>The <see cref="Collection{string}"/>.</returns>
			public static Collection<string> ParsePlusesAndAstersisksSelectionString(string stringToParse)
			{
				var returnLines = new Collection<string>();
				// Same scheme, but with + as the only separator and * marking a range instead of a
				// suffix. Example: 1+4*6 gives 1, 4, 5, 6.
				string[] separateTokens = stringToParse.Split('+');
				int lastIndex = 0;
				foreach(string token in separateTokens)
				{
					if(!String.IsNullOrEmpty(token))
					{
						if(token.IndexOf("*") != -1)
						{
							string[] astAriskParts = token.Split('*');
							if(astAriskParts.Length != 2) throw new Exception("INVALID OR UNSUPPORTED FORMAT: " + stringToParse);
							string firstNumber = astAriskParts[0];
							string secondNumber = astAriskParts[1];
							int firstNo = 0;
							int secondNo = 0;
							if(!int.TryParse(firstNumber, out firstNo) || !int.TryParse(secondNumber, out secondNo))
								throw new Exception("INVALID RANGE OF NUMBERS SPECIFIED");
							// Ranges must rise, and later single numbers must exceed the range
							// end.
							if(secondNo <= firstNo) throw new Exception("INVALID RANGE OF NUMBERS SPECIFIED");
							for(int i = firstNo; i <= secondNo; i++)
							{
								string toBeAdded = i.ToString();
								returnLines.Add(toBeAdded);
							}

							lastIndex = secondNo;
						}
						else
						{
							string modifiedToken = token;
							int tokenValue = 0;
							// Single numbers must keep increasing, so 2+2 throws.
							if(!int.TryParse(modifiedToken, out tokenValue) || tokenValue <= lastIndex)
								throw new Exception("INVALID RANGE OF NUMBERS SPECIFIED");
							returnLines.Add(token);
							lastIndex = tokenValue;
						}
					}
				}
				return returnLines;
			}
		}
	}
