/*
 * Sends requests to the private server's index.php. Request wraps its arguments in an
 * InterfacePostData, and Request<T> maps the answer text to a BaseModel with LitJson. Post runs a
 * coroutine on GameManager.Service that serializes the data to JSON, encrypts it, and URI-escapes
 * it into a "data" form field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Communications
{
    public static class PrivateServer
    {
        public static void Request<T>(string iface, string function, Action<T> callback) where T : BaseModel
        {
            Request(iface, function, null, (string text) =>
            {
                // A null answer (the "*" reply) reaches the callback as a null model instead of
                // being parsed.
                callback(text == null ? null : JsonMapper.ToObject<T>(text));
            });
        }

        public static void Request(string iface, string function, Dictionary<string, string> postDatas, Action<string> callback)
        {
            Post(new InterfacePostData(iface, function, postDatas), callback);
        }

        // The answer reaches the callback decrypted; "*" (nothing) gives null, "#" (error) no call.
        public static void Post(PostData data, Action<string> callback)
        {
            GameManager.Service.StartCoroutine(PostCoroutine(data, callback));
        }

        private static IEnumerator PostCoroutine(PostData data, Action<string> callback)
        {
            WWWForm form = new WWWForm();
            form.AddField("data", Uri.EscapeUriString(JsonMapper.ToJson(data).Encrypt()));
            WWW request = new WWW(ServiceManager.Server + "/index.php", form);
            yield return request;

            // Unfinished requests, errors and missing callbacks all end silently, so a callback
            // may never run.
            if (!request.isDone || !string.IsNullOrEmpty(request.error) || callback == null || request.text.StartsWith("#"))
            {
                yield break;
            }
            callback(request.text.StartsWith("*") ? null : request.text.Decrypt());
        }
    }
}
