/*
 * Declares a contract for an object that exposes identity, contact, locale, question, referrer,
 * rollover and skill-tag data through properties, and changes that state through methods that
 * append question text or tags, set the GUID and numeric id, and replace the seeker data from a
 * string dictionary.
 */
using System;
using System.Collections.Generic;

namespace Chime.Utils
{
    public interface ISeeker
    {
        string Email { get; }
        string InternalSipUri { get; }
        /// <summary>
        /// IPAddress is the only property with a setter; the others change only through the methods
        /// below.
        /// </summary>
        string IPAddress { set; get; }
        bool IsWebSeeker { get; }
        string Question { get; }
        string ReferrerUrl { get; }
        string RolledOverFromQueue { get; }
        string RolledOverFromSession { get; }
        string SamAccountName { get; }
        string SeekerDataJson { get; }
        string SeekerDN { get; }
        string SeekerFirstName { get; }
        Guid SeekerGUID { get; }
        int SeekerId { get; }
        string SeekerLastName { get; }
        string SipUri { get; }
        List<string> SkillTags { get; }
        string Locale { get;  }

        void AppendToQuestion(string text);
        void AppendToSkillTags(List<string> tags);
        Dictionary<string, string> GetSeekerData();        
        void SetSeekerGUID(Guid seekerGUID);
        void SetSeekerId(int seekerId);
        void UpdateSeekerData(Dictionary<string, string> seekerData);
    }    
}
