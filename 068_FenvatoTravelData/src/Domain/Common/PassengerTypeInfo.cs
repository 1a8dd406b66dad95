#region Namespace Declarations

using Fenvato.TravelData.Converters;
using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// The passenger type representing an adult, child or infant.
    /// </summary>
    public class PassengerTypeInfo
    {
        #region Constructors
        /// <summary>
        /// PassengerTypeInfo
        /// </summary>
        /// <param name="key">Passenger Reference</param>
        /// <param name="passengerType">Passenger Type</param>
        public PassengerTypeInfo(string key, PassengerType passengerType)
            : this(key, passengerType, null, null)
        {
            
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key">PassengerTypeInfo Reference</param>
        /// <param name="passengerType">The passenger type enumeration</param>
        /// <param name="age">Optional passenger age</param> 
        /// <param name="numberOfPassengers">Optional number of passengers of this type</param>
        /// <exception cref="System.ArgumentNullException">Raised when supplied argument is null.</exception>
        /// <exception cref="System.ArgumentException">Raised when supplied argument is empty.</exception>
        public PassengerTypeInfo(string key, PassengerType passengerType, int? age, int? numberOfPassengers)
        {
            // The key goes through KeyGenerationHelper.ValidateKey, and the value it returns is
            // what gets stored.
            Key = KeyGenerationHelper.ValidateKey(key);
            // The enum is converted to its code text, so Code always holds a string whichever
            // constructor is used.
            Code = PassengerTypeConverter.ToCode(passengerType);
            Age = age;
            NumberOfPassengers = numberOfPassengers;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key">PassengerTypeInfo Reference</param>
        /// <param name="passengerType">Raw passenger code text (refer to the traveler data specification for possible values eg. ADT, CHD or INF).</param>
        /// <param name="age">Optional passenger age</param> 
        /// <param name="numberOfPassengers">Optional number of passengers of this type</param>
        /// <exception cref="System.ArgumentNullException">Raised when supplied argument is null.</exception>
        /// <exception cref="System.ArgumentException">Raised when supplied argument is empty.</exception>
        public PassengerTypeInfo(string key, string passengerType, int? age, int? numberOfPassengers)
        {
            // Same key validation as the enum constructor.
            Key = KeyGenerationHelper.ValidateKey(key);
            // The raw code is stored exactly as given, with no conversion or check against the
            // known passenger types.
            Code = passengerType;
            Age = age;
            NumberOfPassengers = numberOfPassengers;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets Key
        /// PassengerTypeInfo Reference
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Gets Code
        /// The type such as ADT, INF or CHD
        /// </summary>
        public string Code { get; private set; }

        /// <summary>
        /// Gets or sets Age
        /// Optional age in years of the passenger
        /// </summary>
        public int? Age { get; set; }

        /// <summary>
        /// Gets or sets NumberOfPassengers
        /// Optional number of passengers of this type
        /// </summary>
        public int? NumberOfPassengers { get; set; }
        #endregion
    }
}
