/*
 * Layers typed values over IGameDatabase's string storage: a long is packed into its BitConverter
 * bytes and saved as Base64, a nullable date travels through that long form via DateTime.ToBinary,
 * and a Version is kept as its text. Missing keys read back as null, or -1 for longs.
 */
using System;

namespace Assets.Classes.Core.Storage
{
    public static class GameDatabaseExtensions
    {
        #region DateTime

        public static void SetDate(this IGameDatabase db, string key, DateTime? value)
        {
            if (value.HasValue)
            {
                db.SetLong(key, value.Value.ToBinary());
            }
            else
            {
                // A null date is saved as the marker -1, which GetDate turns back into null.
                db.SetLong(key, -1);
            }
        }

        public static DateTime? GetDate(this IGameDatabase db, string key)
        {
            if (!db.ContainsKey(key))
            {
                return null;
            }

            var value = db.GetLong(key);
            // The -1 that GetLong returns for a missing key and the stored null marker both end
            // here as null.
            if (value == -1)
            {
                return null;
            }

            return DateTime.FromBinary(value);
        }
        #endregion

        #region Long

        public static void SetLong(this IGameDatabase db, string key, long value)
        {
            // The eight bytes are in machine byte order, and ToInt64 below reads them back the
            // same way.
            var bytes = BitConverter.GetBytes(value);
            db.SetString(key, Convert.ToBase64String(bytes));
        }
        public static long GetLong(this IGameDatabase db, string key)
        {
            if (!db.ContainsKey(key))
            {
                return -1;
            }
            var base64 = db.GetString(key);
            var bytes = Convert.FromBase64String(base64);
            return BitConverter.ToInt64(bytes, 0);
        }
        #endregion

        #region Version

        public static void SetVersion(this IGameDatabase db, string key, Version version)
        {
            db.SetString(key, version.ToString());
        }

        public static Version GetVersion(this IGameDatabase db, string key)
        {
            if (!db.ContainsKey(key))
            {
                return null;
            }
            return new Version(db.GetString(key));
        }
        #endregion
    }
}
