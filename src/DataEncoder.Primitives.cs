/*
 * Writes values into a caller-supplied byte buffer and reads them back. Every method takes a start
 * offset and returns the offset just past what it handled, so calls chain one after another.
 * Encode and Decode come in matching pairs and must run in the same order on both sides. A list is
 * a count followed by its elements, and layer and tutorial lists put LIST_VALUE before the count,
 * which decoding checks. No method here grows the buffer, so it must already have room for
 * everything written.
 */
using System;
using System.Collections.Generic;
using System.Text;

public partial class DataEncoder
{
	#region MARKERS
	// One distinct byte before each container, checked on decode. 0xFF is never used: it is the
	// null flag.
	public const byte LIST_VALUE = 1;
	public const byte LIST_EXT_VALUE = 2;
	public const byte HASHSET_VALUE = 3;
	public const byte NULLABLE_LIST_ENTITY_VALUE = 4;
	public const byte INSTANCE_VALUE = 5;
	public const byte EXT_INSTANCE_VALUE = 6;
	public const byte ENTITY_VALUE = 7;
	public const byte FLOORINTVECTOR_VALUE = 8;
	public const byte DICT_FLOORINTVECTOR2_FLOOR_TILE_LAYER_VALUE = 9;
	public const byte DICT_STORAGE_BLOCK_FLOOR_TILE_LAYERS_VALUE = 10;
	public const byte DICT_ITEMID_INT_VALUE = 11;
	public const byte DICT_ITEMID_BOOL_VALUE = 12;
	public const byte DICT_ITEMCATEGORY_BOOL_VALUE = 13;
	public const byte DICT_ITEMCATEGORY_INT_VALUE = 14;
	public const byte DICT_ACTIVENEEDSTATE_INT_VALUE = 15;
	public const byte FLOORTILELAYER_HEIGHTS_VALUE = 16;
	#endregion

	#region PRIMITIVES
	public static int Encode(byte b, byte[] buffer, int offset)
	{
		buffer[offset++] = b;
		return offset;
	}

	public static int Decode(out byte b, byte[] buffer, int offset)
	{
		b = buffer[offset++];
		return offset;
	}

	public static int Encode(bool b, byte[] buffer, int offset)
	{
		// A bool takes one byte, and decoding treats any nonzero byte as true.
		buffer[offset++] = b ? (byte)1 : (byte)0;
		return offset;
	}

	public static int Decode(out bool b, byte[] buffer, int offset)
	{
		b = buffer[offset++] != 0;
		return offset;
	}

	// Ints are 4 bytes, little-endian, as EncodePure writes them.
	public static int Encode(int i, byte[] buffer, int offset)
	{
		return EncodePure(i, buffer, offset);
	}

	public static int Decode(out int i, byte[] buffer, int offset)
	{
		return DecodePure(out i, buffer, offset);
	}

	public static int Encode(float f, byte[] buffer, int offset)
	{
		// A float is stored as its raw 32 bits, so every value, NaN and the infinities included,
		// reads back bit for bit.
		return EncodePure(BitConverter.SingleToInt32Bits(f), buffer, offset);
	}

	public static int Decode(out float f, byte[] buffer, int offset)
	{
		offset = DecodePure(out int bits, buffer, offset);
		f = BitConverter.Int32BitsToSingle(bits);
		return offset;
	}

	public static int Encode(ulong u, byte[] buffer, int offset)
	{
		// A ulong is written as two ints, the low 32 bits first; for example, 0x1_00000002 writes
		// 2 and then 1.
		offset = EncodePure((int)(u & 0xFFFFFFFF), buffer, offset);
		return EncodePure((int)(u >> 32), buffer, offset);
	}

	public static int Decode(out ulong u, byte[] buffer, int offset)
	{
		offset = DecodePure(out int low, buffer, offset);
		offset = DecodePure(out int high, buffer, offset);
		// Each half is cast to uint first, so a negative low half cannot sign-extend over the high
		// bits.
		u = (uint)low | ((ulong)(uint)high << 32);
		return offset;
	}

	// A string is its UTF-8 byte count, -1 for null, then the bytes.
	public static int Encode(string s, byte[] buffer, int offset)
	{
		if (s == null)
		{
			return Encode(-1, buffer, offset);
		}
		// The bytes go 4 past offset, leaving room for the count, which is known only after
		// encoding; for "héllo" the count is 6, so 10 bytes are used.
		int count = Encoding.UTF8.GetBytes(s, 0, s.Length, buffer, offset + 4);
		offset = Encode(count, buffer, offset);
		return offset + count;
	}

	public static int Decode(out string s, byte[] buffer, int offset)
	{
		int count;
		offset = Decode(out count, buffer, offset);
		// Any negative count reads as null, not only -1.
		if (count < 0)
		{
			s = null;
			return offset;
		}
		CheckElementCount(count, buffer, offset - 1);
		// A count of 0 gives an empty string, which stays distinct from null.
		s = Encoding.UTF8.GetString(buffer, offset, count);
		return offset + count;
	}
	#endregion

	#region FLOOR TILE LAYER LIST, WITH REF
	// A list of layers is written as their references and read back as references.
	public static int Encode(List<FloorTileLayer> layers, byte[] buffer, int offset)
	{
		// A caller turns each decoded FloorTileLayerRef back into a layer itself, for example
		// through the floor data's GetFloorTileLayer.
		buffer[offset++] = LIST_VALUE;
		offset = Encode(layers.Count, buffer, offset);
		foreach (FloorTileLayer layer in layers)
		{
			offset = layer.GetRef().Serialise(buffer, offset);
		}
		return offset;
	}

	public static int Decode(out List<FloorTileLayerRef> layerRefs, byte[] buffer, int offset)
	{
		if (buffer[offset++] != LIST_VALUE)
		{
			// A wrong marker throws with its position and value, so a misaligned read stops here
			// instead of decoding garbage.
			throw new System.Exception("Expected LIST_VALUE at " + (offset - 1) + " got '" + buffer[offset - 1] + "'");
		}
		int numElem;
		offset = Decode(out numElem, buffer, offset);
		CheckElementCount(numElem, buffer, offset);
		layerRefs = new List<FloorTileLayerRef>(numElem);
		for (int i = 0; i < numElem; ++i)
		{
			var layerRef = new FloorTileLayerRef();
			offset = layerRef.Deserialise(buffer, offset);
			layerRefs.Add(layerRef);
		}
		return offset;
	}
	#endregion

	#region STRING LISTS
	/// <summary>
	/// A string list has no LIST_VALUE marker, only the count followed by each string in the format
	/// above, so a null entry comes back as null.
	/// </summary>
	public static int Encode(List<string> strings, byte[] buffer, int offset)
	{
		offset = Encode(strings.Count, buffer, offset);
		foreach (string s in strings)
		{
			offset = Encode(s, buffer, offset);
		}
		return offset;
	}

	public static int Decode(out List<string> strings, byte[] buffer, int offset)
	{
		int numElem;
		offset = Decode(out numElem, buffer, offset);
		strings = new List<string>(numElem);
		for (int i = 0; i < numElem; ++i)
		{
			string s;
			offset = Decode(out s, buffer, offset);
			strings.Add(s);
		}
		return offset;
	}
	#endregion

	#region TUTORIAL ACTION TYPES
	public static int Encode(List<TutorialActionType> types, byte[] buffer, int offset)
	{
		buffer[offset++] = LIST_VALUE;
		offset = Encode(types.Count, buffer, offset);
		foreach (TutorialActionType type in types)
		{
			offset = Encode(type, buffer, offset);
		}
		return offset;
	}

	public static int Decode(out List<TutorialActionType> types, byte[] buffer, int offset)
	{
		if (buffer[offset++] != LIST_VALUE)
		{
			throw new System.Exception("Expected LIST_VALUE at " + (offset - 1) + " got '" + buffer[offset - 1] + "'");
		}
		int numElem;
		offset = Decode(out numElem, buffer, offset);
		CheckElementCount(numElem, buffer, offset);
		types = new List<TutorialActionType>(numElem);
		for (int i = 0; i < numElem; ++i)
		{
			TutorialActionType type;
			offset = Decode(out type, buffer, offset);
			types.Add(type);
		}
		return offset;
	}
	#endregion
}
