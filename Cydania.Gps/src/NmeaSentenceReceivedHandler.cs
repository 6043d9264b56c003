/*
 * Signature for handlers that receive the GpsReceiver and the data of a received sentence.
 */
namespace Cydania.Gps
{
    public delegate void NmeaSentenceReceivedHandler(GpsReceiver gps, NmeaSentenceReceivedArgs data);
}
