/*
 * Finds the license repository that holds a given GUID by probing four installing platforms in a
 * fixed order. It tries each platform first with the one-argument constructor, then again with the
 * extra true flag, and records which platform matched. The first repository whose loaded entry has
 * a non-null Signature is returned. If none match, it returns null and Platform keeps its previous
 * value.
 */
using System;

namespace Fenvato.Marketplace.Common
{
    public class LicenseRepositoryManager
    {
        /// <summary>
        /// Stays 0 until a Find succeeds, and a later failed Find does not reset it, so read it
        /// only after Find returns non-null.
        /// </summary>
        private int platform = 0;

        public LicenseRepositoryManager()
        {
        }

        public int Platform
        {
            get
            {
                return this.platform;
            }
        }

        /// <summary>
        /// Up to eight repositories are created and loaded per call; the probe order decides which
        /// platform is reported when the GUID exists in more than one place.
        /// </summary>
        public LicenseRepository Find(System.Guid guid)
        {
            LicenseRepository repository = new LicenseRepository(LicenseRepository.InstallingPlatform.SCHOLAR);

            if (repository.Load(guid).Signature != null)
            {
                this.platform = (int)LicenseRepository.InstallingPlatform.SCHOLAR;
                return repository;
            }

            repository = new LicenseRepository(LicenseRepository.InstallingPlatform.Apollo);

            if (repository.Load(guid).Signature != null)
            {
                this.platform = (int)LicenseRepository.InstallingPlatform.Apollo;
                return repository;
            }

            repository = new LicenseRepository(LicenseRepository.InstallingPlatform.Worldspan);

            if (repository.Load(guid).Signature != null)
            {
                this.platform = (int)LicenseRepository.InstallingPlatform.Worldspan;
                return repository;
            }

            repository = new LicenseRepository(LicenseRepository.InstallingPlatform.SOVErver);

            if (repository.Load(guid).Signature != null)
            {
                this.platform = (int)LicenseRepository.InstallingPlatform.SOVErver;
                return repository;
            }

            // These are the same four platforms in the same order, now built with the extra true
            // argument; each is tried only after all four first-pass probes returned no signature.
            repository = new LicenseRepository(LicenseRepository.InstallingPlatform.SCHOLAR, true);

            if (repository.Load(guid).Signature != null)
            {
                this.platform = (int)LicenseRepository.InstallingPlatform.SCHOLAR;
                return repository;
            }
            
            repository = new LicenseRepository(LicenseRepository.InstallingPlatform.Apollo, true);

            if (repository.Load(guid).Signature != null)
            {
                this.platform = (int)LicenseRepository.InstallingPlatform.Apollo;
                return repository;
            }

            repository = new LicenseRepository(LicenseRepository.InstallingPlatform.Worldspan, true);

            if (repository.Load(guid).Signature != null)
            {
                this.platform = (int)LicenseRepository.InstallingPlatform.Worldspan;
                return repository;
            }

            repository = new LicenseRepository(LicenseRepository.InstallingPlatform.SOVErver, true);

            if (repository.Load(guid).Signature != null)
            {
                this.platform = (int)LicenseRepository.InstallingPlatform.SOVErver;
                return repository;
            }

            return null;
        }
    }
}
