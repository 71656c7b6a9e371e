/*
 * Extension helpers for a reversible string encoding, clearing children, setting layers and
 * positions, and setting or tweening colors on renderers, meshes and tk2d sprites and text. Each
 * ColorTo overload picks a start color and a setter, then passes both to Tween. Tween applies the
 * start color at once and runs ColorTween as a coroutine on GameManager.Instance, because targets
 * such as MeshRenderer cannot run coroutines themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class ObjectExtends
{
    private static readonly byte[] Key = Encoding.UTF8.GetBytes("tortatra");

    // Server traffic encoding: UTF-8 bytes XOR a fixed key, then Base64.
    public static string Encrypt(this string text)
    {
        return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(text)));
    }

    public static string Decrypt(this string text)
    {
        // Surrounding whitespace is trimmed before Base64 decoding, and text that is not Base64
        // throws FormatException. Decrypt(Encrypt(s)) gives back s because XOR with the same key
        // byte undoes itself.
        return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(text.Trim())));
    }

    private static byte[] Xor(byte[] data)
    {
        for (int i = 0; i < data.Length; i++)
        {
            // Byte i uses key byte i mod the key length, so the key repeats along longer data. The
            // array is changed in place and returned.
            data[i] ^= Key[i % Key.Length];
        }
        return data;
    }

    public static void Clear(this Transform transform)
    {
        transform.Clear(null);
    }

    // Runs action on each child (e.g. to detach it), then destroys it.
    public static void Clear(this Transform transform, Action<Transform> action)
    {
        // The children are copied first so the action can reparent or change them without altering
        // the collection being walked.
        List<Transform> children = new List<Transform>();
        foreach (Transform child in transform)
        {
            children.Add(child);
        }
        foreach (Transform child in children)
        {
            if (action != null)
            {
                action(child);
            }
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }

    public static void SetLayer(this GameObject gameObject, int layer, bool recursive = false)
    {
        gameObject.layer = layer;
        if (recursive)
        {
            foreach (Transform child in gameObject.transform)
            {
                child.gameObject.SetLayer(layer, true);
            }
        }
    }

    public static void SetLocalZ(this Transform transform, float z)
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(p.x, p.y, z);
    }

    public static void SetColor(this MeshRenderer renderer, Color color)
    {
        // Reading renderer.material gives this renderer its own material instance, so other
        // renderers that shared the material keep their color.
        renderer.material.SetColor("_Color", color);
    }

    public static void SetColor(this MeshFilter filter, Color color)
    {
        Color[] colors = new Color[filter.mesh.vertices.Length];
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = color;
        }
        filter.mesh.colors = colors;
    }

    public static void ColorTo(this MeshRenderer renderer, Color to, float time)
    {
        renderer.ColorTo(renderer.material.GetColor("_Color"), to, time);
    }

    public static void ColorTo(this MeshRenderer renderer, Color from, Color to, float time)
    {
        Tween(renderer, from, to, time, c => renderer.SetColor(c));
    }

    public static void ColorTo(this MeshFilter filter, Color to, float time)
    {
        Color[] colors = filter.mesh.colors;
        // Starts from the first vertex color, or from white when the mesh has no vertex colors.
        filter.ColorTo(colors != null && colors.Length > 0 ? colors[0] : Color.white, to, time);
    }

    public static void ColorTo(this MeshFilter filter, Color from, Color to, float time)
    {
        Tween(filter, from, to, time, c => filter.SetColor(c));
    }

    public static void ColorTo(this tk2dBaseSprite sprite, Color to, float time)
    {
        Tween(sprite, sprite.color, to, time, c => sprite.color = c);
    }

    public static void ColorTo(this tk2dTextMesh text, Color to, float time)
    {
        Tween(text, text.color, to, time, c => text.color = c);
    }

    private static void Tween(UnityEngine.Object target, Color from, Color to, float time, Action<Color> set)
    {
        set(from);
        GameManager.Instance.StartCoroutine(ColorTween(target, from, to, time, set));
    }

    private static IEnumerator ColorTween(UnityEngine.Object target, Color from, Color to, float time, Action<Color> set)
    {
        // k = t / time stays below 1. With time 2 s from black to white, t = 0.5 gives gray 0.25.
        // A time of zero or less skips the loop and sets the end color directly.
        for (float t = 0f; t < time; t += Time.deltaTime)
        {
            // Unity's null check is also true for destroyed objects, so the tween stops quietly
            // when its target is destroyed.
            if (target == null)
            {
                yield break;
            }
            float k = t / time;
            set(new Color(from.r + (to.r - from.r) * k, from.g + (to.g - from.g) * k, from.b + (to.b - from.b) * k, from.a + (to.a - from.a) * k));
            yield return null;
        }
        if (target != null)
        {
            set(to);
        }
    }
}
