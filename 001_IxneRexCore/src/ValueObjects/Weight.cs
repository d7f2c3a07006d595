/*
 * Readonly struct with value equality that pairs a decimal amount with a unit, which defaults to
 * "Kg".
 */
namespace IxneRex.Core.ValueObjects;

public readonly record struct Weight(decimal Value, string Unit = "Kg");
