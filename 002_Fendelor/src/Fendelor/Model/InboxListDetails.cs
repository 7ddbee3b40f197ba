/*
 * Models the mailbox list reply: InboxListDetails wraps Messages, which holds one Result per mail
 * with recipients, sender, subject, flags and attachments. Result keeps the raw date text and
 * shows only its time.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Fendelor.Model
{
    public class Attachment
    {

        public string name { get; set; }

        /// <summary>
        /// Nullable, so an attachment without a size binds as null instead of failing.
        /// </summary>
        public int? size { get; set; }
    }

    public class Result
    {

        public List<string> to { get; set; }

        public List<string> reply_to { get; set; }

        public string from { get; set; }

        public string _date { get; set; }
        /// <summary>
        /// The getter parses _date with DateTime.TryParse and returns only hours and minutes, so a
        /// time part of 14:05 reads "14:05" and the day is dropped. Text that does not parse leaves
        /// parsedDate at DateTime.MinValue and returns "00:00".
        /// </summary>
        public string date
        {
            get
            {
                DateTime parsedDate;
                DateTime.TryParse(_date.ToString(), out parsedDate);
                return parsedDate.ToString("HH:mm");
            }
            set
            {
                _date = value;
            }
        }

        public string subject { get; set; }

        public string uid { get; set; }

        public bool unread { get; set; }

        public bool answered { get; set; }

        public List<Attachment> attachments { get; set; }

    }

    public class Messages
    {

        public List<Result> result { get; set; }

    }

    public class InboxListDetails
    {

        public Messages messages { get; set; }

    }
}
