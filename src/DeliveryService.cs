/*
 * A serializable service class with no members.
 */
using System;

[Serializable]
public class DeliveryService
{
}
