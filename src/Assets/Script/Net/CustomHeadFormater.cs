/*
 * Splits a server reply at its first newline byte. The bytes before it are parsed as a UTF-8 JSON
 * package head, and everything after it becomes the body.
 */
using System;
using System.Text;
using System.Text.Json;

namespace GameRanking
{
    // 服务器返回的包头：第一行是包头 JSON (ActionId, ErrorCode, ErrorInfo)，换行后是包体
    public class CustomHeadFormater : IHeadFormater
    {
        public bool TryParse(byte[] data, out PackageHead head, out byte[] bodyBytes)
        {
            head = null;
            bodyBytes = null;
            // Data without a newline is rejected, leaving head and body null.
            int end = Array.IndexOf(data, (byte)'\n');
            if (end < 0)
                return false;
            try
            {
                head = JsonSerializer.Deserialize<PackageHead>(Encoding.UTF8.GetString(data, 0, end), new JsonSerializerOptions { IncludeFields = true });
            }
            catch (JsonException)
            {
                return false;
            }
            // For 10 bytes with the newline at index 3, the body is the 6 bytes from index 4. A
            // trailing newline gives an empty body.
            bodyBytes = new byte[data.Length - end - 1];
            Array.Copy(data, end + 1, bodyBytes, 0, bodyBytes.Length);
            // A JSON literal null yields false even though the body was already copied.
            return head != null;
        }
    }
}
