// Stand-in for the ValreLin service: answers POST /ValreLin/Call from the request's fields and its option VALRELIN_OFFER_VERSION.
using System.IO.Compression;
using System.Text;

public static class ValreLinEndpoint
{
  public static void Map(WebApplication app)
  {
    // Body: gzip of RequestEncoder's fields. Answer: CallResponse JSON, with VersionUpdate when the
    // offered version (environment variable VALRELIN_OFFER_VERSION) is newer than the request's "av".
    app.MapPost("/ValreLin/Call", async (HttpRequest a_Request) =>
    {
      var l_Body = new MemoryStream();
      try
      {
        using var l_Gzip = new GZipStream(a_Request.Body, CompressionMode.Decompress);
        await l_Gzip.CopyToAsync(l_Body);
      }
      catch (InvalidDataException)
      {
        return Results.BadRequest("body is not gzip");
      }

      var l_Fields = Decode(l_Body.ToArray());
      if (!l_Fields.TryGetValue("av", out var l_AppVersionText) || !Version.TryParse(l_AppVersionText, out var l_AppVersion))
        return Results.BadRequest("no app version");

      var l_Answer = new Dictionary<string, object>();
      var l_Offer = Environment.GetEnvironmentVariable("VALRELIN_OFFER_VERSION");
      if (Version.TryParse(l_Offer, out var l_OfferVersion) && l_OfferVersion > l_AppVersion)
        l_Answer["VersionUpdate"] = l_Offer;
      return Results.Json(l_Answer);
    });
  }

  /// <summary>
  /// Splits the fields: a two-byte qualifier, the value's UTF-8 bytes, one zero byte. A flag field
  /// has an empty value.
  /// </summary>
  static Dictionary<string, string> Decode(byte[] a_Bytes)
  {
    var l_Fields = new Dictionary<string, string>();
    var l_Start = 0;
    while (l_Start + 2 < a_Bytes.Length)
    {
      var l_End = Array.IndexOf(a_Bytes, (byte)0, l_Start + 2);
      if (l_End < 0) break;
      l_Fields[Encoding.UTF8.GetString(a_Bytes, l_Start, 2)] = Encoding.UTF8.GetString(a_Bytes, l_Start + 2, l_End - l_Start - 2);
      l_Start = l_End + 1;
    }
    return l_Fields;
  }
}
