using System;
using Contracts.DTO.Components;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.WorkerCard
{
    /// <summary>
    /// Социальная льгота работника.
    /// </summary>
    [Serializable]
    public class DtoSocialPrivilege : DtoIdentified
    {
        public string Name { get; set; }

        /// <summary>
        /// Документ льготы.
        /// </summary>
        public AttestationDocument Privilege { get; set; }

        /// <summary>
        /// Основание.
        /// </summary>
        public SocialPrivilegeDocument Document { get; set; }
    }
}
