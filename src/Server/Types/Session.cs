/*
 * Login response, whose Id is later sent as the Authorization header.
 */
using System;
using Types;

namespace Server.Types
{
    [Serializable]
    public class Session
    {
        public string Id;
        public DateTimeOffset ExpiryDate;
        public FullUser User;
    }
}
