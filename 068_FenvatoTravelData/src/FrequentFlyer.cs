using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData {
    #region namespace declaration
    using Helpers;
    #endregion

    /// <summary>
    /// Represents a frequent flyer card number for an airline.
    /// </summary>
    public sealed class FrequentFlyer : IEquatable<FrequentFlyer> {
        /// <summary>
        /// Gets the airline that this frequent flyer number is associated with.
        /// </summary>
        public AirVendor Airline { get; internal set; }

        /// <summary>
        /// Gets the cross accrual airlines
        /// </summary>
        public ReadOnlyCollection<AirVendor> CrossAccrual { get; internal set; }

        /// <summary>
        /// Gets the frequent flyer number.
        /// </summary>
        public string Number { get; internal set; }

        /// <summary>
        /// Gets the demographic profile ID.
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// Gets the related ssr number for this frequent flyer info.
        /// </summary>
        public int RelatedSsrNumber { get; internal set; }

        /// <summary>
        /// Gets the FQTV action.
        /// </summary>
        public string ActionCode { get; internal set; }

        /// <summary>
        /// Gets the Tier Level.
        /// </summary>
        public string TierLevel { get; internal set; }

        /// <summary>
        /// Gets the Priority Code.
        /// </summary>
        public string PriorityCode { get; internal set; }

        /// <summary>
        /// Adds a new cross accrual airline to the collection of cross accrual airlines.
        /// </summary>
        /// <param name="airVendor">vendor to be added.</param>
        public void AddCrossAccrual(AirVendor airVendor) {
            // A new list is built on every call and then wrapped read-only, so earlier references
            // to CrossAccrual are left unchanged.
            List<AirVendor> tempAirVendor = new List<AirVendor>();
            if (this.CrossAccrual!=null && this.CrossAccrual.Count>0) {
                tempAirVendor.AddRange(this.CrossAccrual);
            }
            // A null vendor is ignored, but the collection is still replaced, so CrossAccrual
            // becomes non-null even when nothing is added.
            if (airVendor != null) {
                tempAirVendor.Add(airVendor);
            }
            this.CrossAccrual = tempAirVendor.AsReadOnly();
        }

        /// <summary>
        /// Add cross accrual airlines to the collection of cross accrual airlines.
        /// </summary>
        /// <param name="airVendors"> collection of the vendors to be added</param>
        public void AddCrossAccrual(Collection<AirVendor> airVendors) {
            // A null or empty input leaves CrossAccrual untouched, including leaving it null.
            if (airVendors!=null && airVendors.Count>0) {
                List<AirVendor> tempAirVendor = new List<AirVendor>();
                if (this.CrossAccrual!=null && this.CrossAccrual.Count>0) {
                    tempAirVendor.AddRange(this.CrossAccrual);
                }
                tempAirVendor.AddRange(airVendors);

                this.CrossAccrual = tempAirVendor.AsReadOnly();   
            }
        }
        #region Implementation of IEquatable
        #region Equals(object obj)
        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="T:System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj) {
            if (obj == null) {
                return false;
            }
            FrequentFlyer frequentFlyer = obj as FrequentFlyer;
            if (frequentFlyer == null) {
                return false;
            }

            return this.Equals(frequentFlyer);
        }
        #endregion

        #region Equals(FrequentFlyer other)
        /// <summary>
        /// Determines whether the specified <see cref="FrequentFlyer"/> is equal to the current <see cref="FrequentFlyer"/>.
        /// </summary>
        /// <param name="other">The <see cref="FrequentFlyer"/> to compare with the current <see cref="FrequentFlyer"/>.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="FrequentFlyer"/> is equal to the current
        /// <see cref="FrequentFlyer"/>; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(FrequentFlyer other) {
            // By default the cross accrual vendors are looked up by code from both sides, so a
            // longer list on either side compares unequal.
            return this.Equals(other, false) && other.Equals(this, false);
        }
        #endregion
        #region Equals(FrequentFlyer frequentFlyer, bool compareAllCrossAccrual)
        /// <summary>
        /// Determines whether the specified <see cref="FrequentFlyer"/> is equal to the current <see cref="FrequentFlyer"/>.
        /// </summary>
        /// <param name="frequentFlyer">The <see cref="FrequentFlyer"/> to compare with the current <see cref="FrequentFlyer"/>.</param>
        /// <param name="compareAllCrossAccrual">Determine comparsion logic for cross accrual</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="FrequentFlyer"/> is equal to the current
        /// <see cref="FrequentFlyer"/>; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(FrequentFlyer frequentFlyer, bool compareAllCrossAccrual) {
            if (frequentFlyer == null) {
                return false;
            }
            bool areCrossAccrualsEqual = true;
            // A null list and an empty list are not treated as the same here.
            if (this.CrossAccrual == null && frequentFlyer.CrossAccrual != null) {
                return false;
            } else if (this.CrossAccrual != null) {
                if (frequentFlyer.CrossAccrual == null) {
                    return false;
                }
                // Full mode needs equal counts and containment of each vendor; duplicates are not
                // counted, so [A, A] matches [A, B].
                if (compareAllCrossAccrual) {
                    if (this.CrossAccrual.Count != frequentFlyer.CrossAccrual.Count) {
                        areCrossAccrualsEqual = false;
                    }
                    else {
                        foreach (AirVendor vendor in this.CrossAccrual) {
                            if (!frequentFlyer.CrossAccrual.Contains(vendor)) {
                                areCrossAccrualsEqual = false;
                                break;
                            }
                        }
                    }
                }
                else {
                    // Null entries are skipped, and lookup is by vendor code, so a list on the
                    // other side may hold extra vendors.
                    foreach (AirVendor vendor in this.CrossAccrual) {
                        if (vendor != null) {
                            AirVendor other = frequentFlyer.CrossAccrual.GetByCode(vendor.Code);
                            if (other == null || !other.Equals(vendor)) {
                                areCrossAccrualsEqual = false;
                            }
                            if (!areCrossAccrualsEqual) {
                                break;
                            }
                        }
                    }
                }
            }

            if (this.Airline == null && frequentFlyer.Airline != null) {
                return false;
            } else if (this.Airline != null) {
                if (frequentFlyer.Airline == null) {
                    return false;
                }
                // Numbers match ignoring case, so "ab123" equals "AB123".
                return this.Airline.Equals(frequentFlyer.Airline) && string.Compare(this.Number, frequentFlyer.Number, StringComparison.OrdinalIgnoreCase) == 0 && areCrossAccrualsEqual;
            } else {
                return string.Compare(this.Number, frequentFlyer.Number, StringComparison.OrdinalIgnoreCase) == 0 && areCrossAccrualsEqual;
            }
        }
        #endregion
        #region GetHashCode()
        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode() {
            // Cross accrual vendors are left out of the hash, so cards with the same number and
            // airline hash the same whatever vendors they list.
            int numberHash = this.Number == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(this.Number);
            int airlineHash = this.Airline == null ? 0 : this.Airline.GetHashCode();
            return numberHash ^ airlineHash;
        }
        #endregion
        #endregion
    }
}
