/*
 * Turns HART status bytes into readable text and maps numeric HART unit codes to unit names.
 * GetHartStatus reads the bits of the given bytes and appends one line of text for each set flag.
 * The top bit of the first byte decides which of two sets of meanings applies. HartUnitMapping is
 * a separate static lookup table: the status method never uses it, and callers look codes up in it
 * directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Telsarel.Core
{
    /// <summary>
    /// The class holds no instance state. Its only shared data is the public static unit
    /// dictionary, which every caller reads and any caller can change, because the field is neither
    /// readonly nor a read-only collection type.
    /// </summary>
    public static class CoreHartUtilities
    {
        /// <summary>
        /// Creates a detailed string of Hart status informations based on the given byte array.
        /// </summary>
        public static string GetHartStatus(byte[] statusBytes)
        {
            // The result is built by concatenation. It starts from this prefix, and for each set
            // flag the code appends a space, a newline and a space, then the message. Every
            // message therefore lands on its own line with a leading space, and input with no
            // relevant bit set yields just the prefix.
            string stateText = "HART status:";

            // BitArray numbers bits from the least significant bit of the first byte. Indexes 0 to
            // 7 are bits 0 to 7 of statusBytes[0], and indexes 8 to 15 are bits 0 to 7 of
            // statusBytes[1]. A null array makes the constructor throw ArgumentNullException. The
            // else branch reads indexes 8 to 15, so it needs at least two bytes: with a single
            // byte the indexer throws ArgumentOutOfRangeException there, while the
            // communication-error branch works with one byte.
            BitArray response = new BitArray(statusBytes);

            //communication error
            if (response[7])
            {
                // When bit 7 of the first byte is set, the other bits of that byte are read as
                // communication faults and the second byte is ignored. Otherwise the first byte is
                // read as command errors and the second as device status. Example: {0x88, 0x00}
                // has bits 7 and 3 set, giving "HART status:" then "Communication error" and
                // "Checksum error". Example: {0x01, 0x40} takes the other branch: bit 0 adds "No
                // command specific error", and index 14 (bit 6 of the second byte) adds
                // "Configuration changed".
                stateText = stateText + " \n Communication error";

                //parity error
                if (response[6])
                    stateText = stateText + " \n Parity error";

                //overrun error
                if (response[5])
                    stateText = stateText + " \n Overrun error";

                //framing error
                if (response[4])
                    stateText = stateText + " \n Framing error";

                //checksum
                if (response[3])
                    stateText = stateText + " \n Checksum error";

                //Rx Buffer
                if (response[1])
                    stateText = stateText + " \n Rx Buffer overflow";

                //Undefined
                if (response[0])
                    stateText = stateText + " \n Overflow (undefined)";

            }
            else
            {

                //device-specific command error
                if (response[6])
                    stateText = stateText + " \n Device specific command error";

                //too few data bytes error
                if (response[5])
                    stateText = stateText + " \n Too few data bytes received";

                //parameter too small
                if (response[4])
                    stateText = stateText + " \n Passed parameter too small";

                //parameter too large
                if (response[3])
                    stateText = stateText + " \n Passed parameter too large";

                //no command specific error
                if (response[0])
                    stateText = stateText + " \n No command specific error";


                //primary variable out of limits
                if (response[8])
                    stateText = stateText + " \n Primary variable out of limits";

                //non primary variable out of limits
                if (response[9])
                    stateText = stateText + " \n Non primary variable out of limits";

                //analog output saturated
                if (response[10])
                    stateText = stateText + " \n Analog output saturated";

                //analog output current fixed
                if (response[11])
                    stateText = stateText + " \n Analog output current fixed";

                //more status available
                if (response[12])
                    stateText = stateText + " \n More status available";

                //cold start
                if (response[13])
                    stateText = stateText + " \n Cold start";

                //configuration changed
                if (response[14])
                    stateText = stateText + " \n Configuration changed";

                //field device malfunction
                if (response[15])
                    stateText = stateText + " \n Field device malfunction";

            }

            // Messages appear in check order, not bit order. In the second branch, the first-byte
            // bits come high to low (6, 5, 4, 3, 0), followed by the second-byte bits low to high
            // (8 through 15).
            return stateText;
        }

        /// <summary>
        /// Maps HART unit codes to display names. The grouping by physical quantity exists only in
        /// the source, and Dictionary enumeration does not promise that order. The collection
        /// initializer calls Add, so a repeated key would throw during type initialization and make
        /// every member of the class, GetHartStatus included, unusable. Reading an absent code
        /// through the indexer throws KeyNotFoundException, so TryGetValue suits codes that may be
        /// unknown. Because the field is public and writable, any caller can replace or edit the
        /// table for all others.
        /// </summary>
        public static Dictionary<int, string> HartUnitMapping = new Dictionary<int, string>
        {
            // Temperature
            {32, "Degrees Celsius"},
            {33, "Degrees Fahrenheit"},
            {34, "Degrees Rankie"},
            {35, "Kelvin"},
            // Pressure
            {1, "inches of water at 68 degrees F"},
            {2, "inches of mercury at 0 degrees C"},
            {3, "feet of water at 68 degrees F"},
            {4, "millimeters of water at 68 degrees F"},
            {5, "millimeters of mercury at 0 degrees C"},
            {6, "pounds per square inch"},
            {7, "bars"},
            {8, "millibars"},
            {9, "grams per square centimeter"},
            {10, "kilograms per square centimeter"},
            {11, "pascals"},
            {12, "kilopascals"},
            {13, "torr"},
            {14, "atmospheres"},
            {145, "inches of water at 60 degrees F"},
            {237, "megapascals"},
            {238, "inches of water at 4 degrees C"},
            {239, "millimeters of water at 4 degrees C"},
            // Volumetric
            {15, "cubic feet per minute"},
            {16, "gallons per minute"},
            {17, "liters per minute"},
            {18, "imperial gallons per minute"},
            {19, "cubic meter per hour"},
            {22, "gallons per second"},
            {23, "million gallons per day"},
            {24, "liters per second"},
            {25, "million liters per day"},
            {26, "cubic feet per second"},
            {27, "cubic feet per day"},
            {28, "cubic meters per second"},
            {29, "cubic meters per day"},
            {30, "imperial gallons per hour"},
            {31, "imperial gallons per day"},
            {121, "normal cubic meter per hour"},
            {122, "normal liter per hour"},
            {123, "standard cubic feet per minute"},
            {130, "cubic feet per hour"},
            {131, "cubic meters per minute"},
            {132, "barrels per second"},
            {133, "barrels per minute"},
            {134, "barrels per hour"},
            {135, "barrels per day"},
            {136, "gallons per hour"},
            {137, "imperial gallons per second"},
            {138, "liters per hour"},
            {235, "gallons per day"},
            // Velocity
            {20, "feet per second"},
            {21, "meters per second"},
            {114, "inches per second"},
            {115, "inches per minute"},
            {116, "feet per minute"},
            {120, "meters per hour"},
            // Volume
            {40, "gallons"},
            {41, "liters"},
            {42, "imperial gallons"},
            {43, "cubic meters"},
            {46, "barrels"},
            {110, "bushels"},
            {111, "cubic yards"},
            {112, "cubic feet"},
            {113, "cubic inches"},
            {124, "bbl liq"},
            {166, "normal cubic meter"},
            {167, "normal liter"},
            {168, "standard cubic feet"},
            {236, "hectoliters"},
            // Length
            {44, "feet"},
            {45, "meters"},
            {47, "inches"},
            {48, "centimeters"},
            {49, "millimeters"},
            // Time
            {50, "minutes"},
            {51, "seconds"},
            {52, "hours"},
            {53, "days"},
            // Mass
            {60, "grams"},
            {61, "kilograms"},
            {62, "metric tons"},
            {63, "pounds"},
            {64, "short tons"},
            {65, "long tons"},
            {125, "ounce"},
            // Mass flow units
            {70, "grams per second"},
            {71, "grams per minute"},
            {72, "grams per hour"},
            {73, "kilograms per second"},
            {74, "kilograms per minute"},
            {75, "kilograms per hour"},
            {76, "kilograms per day"},
            {77, "metric tons per minute"},
            {78, "metric tons per hour"},
            {79, "metric tons per day"},
            {80, "pounds per second"},
            {81, "pounds per minute"},
            {82, "pounds per hour"},
            {83, "pounds per day"},
            {84, "short tons per minute"},
            {85, "short tons per hour"},
            {86, "short tons per day"},
            {87, "long tons per hour"},
            {88, "long tons per day"},
            // Density
            {90, "specific gravity units"},
            {91, "grams per cubic centimeter"},
            {92, "kilograms per cubic meter"},
            {93, "pounds per gallon"},
            {94, "pounds per cubic foot"},
            {95, "grams per milliliter"},
            {96, "kilograms per liter"},
            {97, "grams per liter"},
            {98, "pounds per cubic inch"},
            {99, "short tons per cubic yard"},
            {100, "degrees twaddell"},
            {102, "degrees baume heavy"},
            {103, "degrees baume light"},
            {104, "degrees API"},
            {146, "micrograms per liter"},
            {147, "micrograms per cubic meter"},
            // Kinematic viscosity
            {54, "centistokes"},
            // Dynamic viscosity
            {55, "centipoise"},
            // Volt
            {36, "millivolts"},
            {58, "volts"},
            // Ampere
            {39, "milliamperes"},
            // resistance
            {37, "ohms"},
            {163, "kohms"},
            // energy
            {69, "newton meter"},
            {89, "deka therm"},
            {126, "foot pound force"},
            {128, "kilo watt hour"},
            {162, "mega calorie"},
            {164, "mega joule"},
            {165, "british thermal unit"},
            // mech power
            {127, "kilo watt"},
            {129, "horsepower"},
            // therm power
            {140, "mega calorie per hour"},
            {141, "mega joule per hour"},
            {142, "british thermal unit per hour"},
            // angle velocity
            {117, "degrees per second"},
            {118, "revolutions per second"},
            {119, "revolutions per minute"},
            // frequency
            {38, "hertz"},
            // conductivity
            {56, "microsiemens"},
            // unitless
            {57, "percent"},
            {59, "pH"},
            {66, "milli siemens per centimeter"},
            {67, "micro siemens per centimeter"},
            {68, "newton"},
            {101, "degrees brix"},
            {105, "percent solids per weight"},
            {106, "percent solids per volume"},
            {107, "degrees balling"},
            {108, "proof per volume"},
            {109, "proof per mass"},
            {139, "parts per million"},
            {143, "degrees"},
            {144, "radian"},
            {148, "percent consistency"},
            {149, "volume percent"},
            {150, "percent steam quality"},
            {151, "feet in sixteenths"},
            {152, "cubic feet per pound"},
            /* capacitance */
            {153, "picofarads"},
            /* concentration */
            {154, "mililiters per liter"},
            {155, "microliters per liter"},
            /* alcoholoato strength */
            {160, "percent plato"},
            {161, "percent lower explosion level"},
            /* mass per unit volume */
            {169, "parts per billion"}
        };
    }
}
