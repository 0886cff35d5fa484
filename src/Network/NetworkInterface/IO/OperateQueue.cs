/*
 * Declares a delegate taking an Octets buffer and an int, returning a string.
 */
using LANRAREL.Common;
using System.Net.Sockets;

public delegate string PONRECEIVEHELPSTATES(Octets data, int myInt);
