/*
 * Writes and reads game data as tagged bytes in a caller-supplied buffer, with one static method
 * pair for each shape of data: coordinate and storage-block dictionaries, lists, hash sets,
 * queues, single objects, entity references and enum-keyed dictionaries. Every method takes the
 * buffer and a start offset and returns the offset just past what it wrote or read. Callers chain
 * calls by passing each result into the next, and must decode fields in exactly the order they
 * were encoded. Most encoders begin with a one-byte type tag that the matching decoder checks,
 * throwing with the tag's position and the byte found when they differ. Nullable forms follow the
 * tag with a flag byte, 1 for present and 255 for null. Objects write their own payload through
 * Serialise and Deserialise, extensible objects are preceded by a type id that SerialiseFactory
 * uses to build the right instance, and layers, storage blocks and entities are stored as refs or
 * uids rather than full contents.
 */
using System;
using System.Collections.Generic;

public partial class DataEncoder
{
	#region MAP COORD LAYER DICT, WITH REF
	/// <summary>
	/// Layout is the tag, the count, then one key and ref pair per entry in dictionary enumeration
	/// order. Each key goes through its own Serialise with no FLOORINTVECTOR_VALUE tag in front.
	/// The buffer must be large enough, since writing past its end throws IndexOutOfRangeException.
	/// </summary>
	public static int EncodeCoordLayerDict(
		Dictionary<FloorIntVector2, FloorTileLayer> dict,
		byte[] buffer,
		int offset)
	{
		buffer[offset++] = DICT_FLOORINTVECTOR2_FLOOR_TILE_LAYER_VALUE;
		offset = Encode(dict.Count, buffer, offset);
		foreach (var d in dict)
		{
			offset = d.Key.Serialise(buffer, offset);
			// Only the layer's ref is stored, not its contents, which is why the decoder yields
			// FloorTileLayerRef values rather than layers.
			offset = d.Value.GetRef().Serialise(buffer, offset);
		}
		return offset;
	}

	/// <summary>
	/// Mirror of EncodeCoordLayerDict that produces refs instead of layers. A count of 0 gives an
	/// empty dictionary, not null.
	/// </summary>
	public static int DecodeCoordLayerDict(
		out Dictionary<FloorIntVector2, FloorTileLayerRef> dict,
		byte[] buffer,
		int offset)
	{
		// offset has already moved past the tag, so the message reports offset - 1, the tag's own
		// position. For example, a bad tag at index 10 is reported as "at 10".
		if (buffer[offset++] != DICT_FLOORINTVECTOR2_FLOOR_TILE_LAYER_VALUE)
		{
			throw new System.Exception("Expected DICT_FLOORINTVECTOR2_FLOOR_TILE_LAYER_VALUE at " + (offset - 1) + " got '" + buffer[offset - 1] + "'");
		}

		int numElem;
		offset = Decode(out numElem, buffer, offset);
		
		dict = new Dictionary<FloorIntVector2, FloorTileLayerRef>();
		for (int i = 0; i < numElem; ++i)
		{
			// A fresh key object is made for each entry because the dictionary keeps it.
			FloorIntVector2 key = new FloorIntVector2();
			offset = key.Deserialise(buffer, offset);

			FloorTileLayerRef value = new FloorTileLayerRef();
			offset = value.Deserialise(buffer, offset);
			
			// Add throws ArgumentException if the bytes hold the same key twice.
			dict.Add(key, value);
		}

		return offset;
	}
	#endregion

	#region FLOOR TILE LAYERS
	/// <summary>
	/// Storage blocks are stored as refs, and each block's layer list is written through the Encode
	/// overload for a layer list. Decode below reads each list back as refs, so that list encoder
	/// and its decoder must keep the same layout.
	/// </summary>
	public static int Encode(
		Dictionary<StorageBlock, List<FloorTileLayer>> dict,
		byte[] buffer,
		int offset)
	{
		buffer[offset++] = DICT_STORAGE_BLOCK_FLOOR_TILE_LAYERS_VALUE;
		offset = Encode(dict.Count, buffer, offset);
		foreach (KeyValuePair<StorageBlock, List<FloorTileLayer>> kvp in dict)
		{
			// The key becomes a ref, so the decoded dictionary is keyed by StorageBlockRef rather
			// than StorageBlock.
			offset = kvp.Key.GetRef().Serialise(buffer, offset);
			offset = Encode(kvp.Value, buffer, offset);
		}
		return offset;
	}

	public static int Decode(
		out Dictionary<StorageBlockRef, List<FloorTileLayerRef>> dict,
		byte[] buffer,
		int offset)
	{
		if (buffer[offset++] != DICT_STORAGE_BLOCK_FLOOR_TILE_LAYERS_VALUE)
		{
			throw new System.Exception("Expected DICT_STORAGE_BLOCK_FLOOR_TILE_LAYERS_VALUE at " + (offset - 1) + " got '" + buffer[offset - 1] + "'");
		}

		int numElem = 0;
		offset = Decode(out numElem, buffer, offset);

		dict = new Dictionary<StorageBlockRef, List<FloorTileLayerRef>>();
		for(int i = 0; i < numElem; ++i)
		{
			var key = new StorageBlockRef();
			offset = key.Deserialise(buffer, offset);

			var value = new List<FloorTileLayerRef>();
			offset = Decode(out value, buffer, offset);

			dict.Add(key, value);
		}
		return offset;
	}
	#endregion

	#region LISTS AND EXTERNAL LISTS
	/// <summary>
	/// Layout is the tag, the count, then each element's own Serialise output back to back with no
	/// per-element framing. Reading therefore relies on each Deserialise consuming exactly the
	/// bytes its Serialise wrote. A null list throws at objects.Count.
	/// </summary>
	public static int EncodeList<T>(List<T> objects, byte[] buffer, int offset) where T : ISerialisable
	{
		buffer[offset++] = LIST_VALUE;
		int numElem = objects.Count;
		offset = Encode(numElem, buffer, offset);
		for (int i = 0; i < numElem; ++i)
		{
			offset = objects[i].Serialise(buffer, offset);
		}
		return offset;
	}

	/// <summary>
	/// Each element is built with T's parameterless constructor and then reads itself. A count of 0
	/// yields an empty list, not null.
	/// </summary>
	public static int DecodeList<T>(out List<T> objects, byte[] buffer, int offset) where T : ISerialisable, new()
	{
		if (buffer[offset++] != LIST_VALUE)
		{
			throw new System.Exception("Expected LIST_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}
		int numElem;
		offset = Decode(out numElem, buffer, offset);

		objects = new List<T>();
		for (int i = 0; i < numElem; ++i)
		{
			T obj = new T();
			offset = obj.Deserialise(buffer, offset);
			objects.Add(obj);
		}

		return offset;
	}

	// Encoder for a list that may be null, where we should preserve the null
	// value on encoding.
	public static int EncodeNullableList<T>(List<T> objects, byte[] buffer, int offset) where T : ISerialisable
	{
		// Uses the same LIST_VALUE tag as EncodeList, but a flag byte follows, so a buffer written
		// here must be read by DecodeNullableList. A non-null empty list writes the tag, 1 and
		// count 0, while a null list writes only the tag and 255.
		buffer[offset++] = LIST_VALUE;
		if (objects != null)
		{
			offset = Encode((byte)1, buffer, offset);
			int numElem = objects.Count;
			offset = Encode(numElem, buffer, offset);
			for (int i = 0; i < numElem; ++i)
			{
				offset = objects[i].Serialise(buffer, offset);
			}
		}
		else
		{
			offset = Encode((byte)255, buffer, offset);
		}

		return offset;
	}

	public static int DecodeNullableList<T>(out List<T> objects, byte[] buffer, int offset) where T : ISerialisable, new()
	{
		if (buffer[offset++] != LIST_VALUE)
		{
			throw new System.Exception("Expected LIST_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}

		// Assigned up front so the out parameter is set on the null path too.
		objects = null;

		byte flag;
		offset = Decode(out flag, buffer, offset);
		// Any flag other than 0xFF counts as present, so only 255 means null; the encoder writes 1
		// for present.
		if (flag != 0xFF) // Not null
		{
			int numElem;
			offset = Decode(out numElem, buffer, offset);

			objects = new List<T>();
			for (int i = 0; i < numElem; ++i)
			{
				T obj = new T();
				offset = obj.Deserialise(buffer, offset);
				objects.Add(obj);
			}
		}
		// else leave it as null

		return offset;
	}
	#endregion

	#region HASH SET
	/// <summary>
	/// HashSet enumeration order is not defined, so two equal sets may encode to different byte
	/// orders. Decoding gives the same members either way.
	/// </summary>
	public static int Encode<T>(HashSet<T> objects, byte[] buffer, int offset) where T : ISerialisable
	{
		buffer[offset++] = HASHSET_VALUE;

		offset = Encode(objects.Count, buffer, offset);

		foreach(var x in objects)
		{
			offset = x.Serialise(buffer, offset);
		}

		return offset;
	}

	public static int Decode<T>(out HashSet<T> objects, byte[] buffer, int offset) where T : ISerialisable, new()
	{
		if (buffer[offset++] != HASHSET_VALUE)
		{
			throw new System.Exception("Expected HASHSET_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}

		int numElem = 0;
		offset = Decode(out numElem, buffer, offset);

		objects = new HashSet<T>();
		for(int i = 0; i < numElem; ++i)
		{
			T obj = new T();
			offset = obj.Deserialise(buffer, offset);
			// HashSet.Add ignores an element equal to one already added. The decoded set can
			// therefore hold fewer than numElem items if stored elements compare equal.
			objects.Add(obj);
		}

		return offset;
	}
	#endregion

	#region NULLABLE HASH SET
	/// <summary>
	/// Same as the plain HashSet layout plus a flag byte after the tag. Both forms use
	/// HASHSET_VALUE, so the plain and nullable decoders cannot be swapped.
	/// </summary>
	public static int EncodeNullable<T>(HashSet<T> objects, byte[] buffer, int offset) where T : ISerialisable
	{
		buffer[offset++] = HASHSET_VALUE;

		if (objects != null)
		{
			offset = Encode((byte)1, buffer, offset);

			offset = Encode(objects.Count, buffer, offset);
			foreach (var x in objects)
			{
				offset = x.Serialise(buffer, offset);
			}
		}
		else
		{
			offset = Encode((byte)255, buffer, offset);
		}

		return offset;
	}

	public static int DecodeNullable<T>(out HashSet<T> objects, byte[] buffer, int offset) where T : ISerialisable, new()
	{
		if (buffer[offset++] != HASHSET_VALUE)
		{
			throw new System.Exception("Expected HASHSET_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}
		
		byte flag = 0;
		offset = Decode(out flag, buffer, offset);
		if (flag != 0xFF) // Not null
		{
			int numElem = 0;
			offset = Decode(out numElem, buffer, offset);
			
			objects = new HashSet<T>();
			for(int i = 0; i < numElem; ++i)
			{
				T obj = new T();
				offset = obj.Deserialise(buffer, offset);
				objects.Add(obj);
			}
		}
		else // it's null
		{
			objects = null;
		}

		return offset;
	}
	#endregion

	#region NULLABLE HASH SET
	// Specialised version that just stores the entity UID
	public static int EncodeNullableEntities<T>(HashSet<T> hash, byte[] buffer, int offset) where T : Entity
	{
		// Elements are written as uids, not object data: tag, flag, count, then one uid each, with
		// -1 for a null element. An entity whose uid is itself -1 reads back the same as a null
		// one.
		buffer[offset++] = HASHSET_VALUE;

		if (hash != null)
		{
			offset = Encode((byte)1, buffer, offset);

			offset = Encode(hash.Count, buffer, offset);
			foreach (var x in hash)
			{
				offset = Encode((x != null ? x.uid : -1), buffer, offset);
			}
		}
		else
		{
			offset = Encode((byte)255, buffer, offset);
		}

		return offset;
	}

	/// <summary>
	/// Returns raw uids in an int array rather than entities. A null set gives null ids, and an
	/// empty set gives an empty array.
	/// </summary>
	public static int DecodeNullableEntities(out int[] ids, byte[] buffer, int offset)
	{
		if (buffer[offset++] != HASHSET_VALUE)
		{
			throw new System.Exception("Expected HASHSET_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}
		
		byte flag = 0;
		offset = Decode(out flag, buffer, offset);
		if (flag != 0xFF) // Not null
		{
			int numElem = 0;
			offset = Decode(out numElem, buffer, offset);
			// The count is checked before the array is allocated. With a 100-byte buffer and
			// offset 60, a count of 40 passes, while 41 or any negative count throws.
			CheckElementCount(numElem, buffer, offset);
			
			ids = new int[numElem];
			for(int i = 0; i < numElem; ++i)
			{
				int id;
				offset = Decode(out id, buffer, offset);
				ids[i] = id;
			}
		}
		else // it's null
		{
			ids = null;
		}

		return offset;
	}

	// Each element occupies at least one byte, so the count can never exceed the bytes left.
	private static void CheckElementCount(int numElem, byte[] buffer, int offset)
	{
		// The subtraction keeps a huge count from overflowing the comparison. If offset is already
		// past the end, the right side is negative and every count, 0 included, throws.
		if (numElem < 0 || numElem > buffer.Length - offset)
		{
			throw new System.Exception("Invalid element count " + numElem + " at " + offset);
		}
	}
	#endregion

	#region NULLABLE ENTITY LIST
	/// <summary>
	/// Same uid layout as EncodeNullableEntities but under NULLABLE_LIST_ENTITY_VALUE. List order
	/// is kept, so ids[i] in the decoder matches list[i], with -1 where the list held null.
	/// </summary>
	public static int EncodeNullableEntityList<T>(List<T> list, byte[] buffer, int offset) where T : Entity
	{
		buffer[offset++] = NULLABLE_LIST_ENTITY_VALUE;

		if(list != null)
		{
			offset = Encode((byte)1, buffer, offset);

			offset = Encode(list.Count, buffer, offset);
			
			foreach(var x in list)
			{
				offset = Encode((x != null ? x.uid : -1), buffer, offset);
			}
		}
		else
		{
			offset = Encode((byte)255, buffer, offset);
		}

		return offset;
	}

	/// <summary>
	/// Reads what EncodeNullableEntityList wrote, checking the count against the remaining bytes
	/// before allocating the array.
	/// </summary>
	public static int DecodeNullableEntityList(out int[] ids, byte[] buffer, int offset)
	{
		if (buffer[offset++] != NULLABLE_LIST_ENTITY_VALUE)
		{
			throw new Exception("Expected NULLABLE_LIST_ENTITY_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}
		
		byte flag = 0;
		offset = Decode(out flag, buffer, offset);
		if (flag != 0xFF) // not null
		{
			int numElem = 0;
			offset = Decode(out numElem, buffer, offset);
			CheckElementCount(numElem, buffer, offset);
			
			ids = new int[numElem];
			for(int i = 0; i < numElem; ++i)
			{
				int id;
				offset = Decode(out id, buffer, offset);
				ids[i] = id;
			}
		}
		else // it's null
		{
			ids = null;
		}

		return offset;
	}
	#endregion

	#region EXT LISTS
	/// <summary>
	/// Each element is preceded by its byteTypeId, so a list of a base type can hold several
	/// concrete types. Layout is the tag, the count, then for each element its type id and its
	/// payload.
	/// </summary>
	public static int EncodeExtList<T>(List<T> objects, byte[] buffer, int offset) where T : IExtSerialisable
	{
		buffer[offset++] = LIST_EXT_VALUE;

		int numElem = objects.Count;
		offset = Encode(numElem, buffer, offset);

		for (int i = 0; i < numElem; ++i)
		{
			T obj = objects[i];
			offset = Encode(obj.byteTypeId, buffer, offset);
			offset = obj.Serialise(buffer, offset);
		}

		return offset;
	}

	public static int DecodeExtList<T>(out List<T> objects, byte[] buffer, int offset) where T : IExtSerialisable, new()
	{
		if (buffer[offset++] != LIST_EXT_VALUE)
		{
			throw new System.Exception("Expected LIST_EXT_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}

		int numElem;
		offset = Decode(out numElem, buffer, offset);

		objects = new List<T>();

		for (int i = 0; i < numElem; ++i)
		{
			byte typeId;
			offset = Decode(out typeId, buffer, offset);
			
			// The instance comes from the type id in the stream, not from new T(), so the concrete
			// class matches what was written.
			T obj = SerialiseFactory.Create<T>(typeId);
			// Logs the offset after the type id, T and the id through Unity's debug log for every
			// element.
			UnityEngine.Debug.LogFormat("offset: {0}, T: {1}, typeId: {2}", offset, typeof(T), typeId);
			offset = obj.Deserialise(buffer, offset);
			objects.Add(obj);
		}

		return offset;
	}

	/// <summary>
	/// Reads the same layout as DecodeExtList and logs each element the same way.
	/// </summary>
	public static int DecodeExtListFix<T>(out List<T> objects, byte[] buffer, int offset) where T : IExtSerialisable, new()
	{
		if (buffer[offset++] != LIST_EXT_VALUE)
		{
			throw new System.Exception("Expected LIST_EXT_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}
		
		int numElem;
		offset = Decode(out numElem, buffer, offset);
		
		objects = new List<T>();
		
		for (int i = 0; i < numElem; ++i)
		{
			byte typeId;
			offset = Decode(out typeId, buffer, offset);
			
			T obj = SerialiseFactory.Create<T>(typeId);
			UnityEngine.Debug.LogFormat("offset: {0}, T: {1}, typeId: {2}", offset, typeof(T), typeId);
			offset = obj.Deserialise(buffer, offset);
			objects.Add(obj);
		}
		
		return offset;
	}

	/// <summary>
	/// Reads the EncodeExtList layout like DecodeExtList but without logging.
	/// </summary>
	public static int DecodeExtListFlora<T>(out List<T> objects, byte[] buffer, int offset) where T : IExtSerialisable, new()
	{
		if (buffer[offset++] != LIST_EXT_VALUE)
		{
			throw new System.Exception("Expected LIST_EXT_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}

		int numElem = 0;
		offset = Decode(out numElem, buffer, offset);

		objects = new List<T>();

		for (int i = 0; i < numElem; ++i)
		{
			byte typeId = 0;
			offset = Decode(out typeId, buffer, offset);

			// Hard coded delegating
			if(typeId == 200)
			{
				// Only the id used to create the instance changes. The element's bytes are still
				// read by that instance's Deserialise, so an element stored with id 200 is read in
				// the layout of the type the factory makes for id 100.
				typeId = 100;
			}

			T obj = SerialiseFactory.Create<T>(typeId);
			offset = obj.Deserialise(buffer, offset);
			objects.Add(obj);
		}

		return offset;
	}
	#endregion

	#region QUEUE
	/// <summary>
	/// Writes a LIST_VALUE tag and then a full EncodeList block with its own LIST_VALUE tag, so the
	/// tag appears twice and Decode below checks both. Copying the queue to a list takes its
	/// elements front to back.
	/// </summary>
	public static int Encode<T>(Queue<T> objects, byte[] buffer, int offset) where T : ISerialisable
	{
		buffer[offset++] = LIST_VALUE;

		offset = EncodeList<T>(new List<T>(objects), buffer, offset);
		return offset;
	}

	public static int Decode<T>(out Queue<T> objects, byte[] buffer, int offset) where T : ISerialisable, new()
	{
		if (buffer[offset++] != LIST_VALUE)
		{
			throw new System.Exception("Expected LIST_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}

		List<T> lst;
		offset = DecodeList<T>(out lst, buffer, offset);
		// A queue built from the list keeps its order, so the front of the decoded queue is the
		// first element written.
		objects = new Queue<T>(lst);
		return offset;
	}
	#endregion

	#region BYTEDICT
	/// <summary>
	/// Shares the LIST_EXT_VALUE tag with EncodeExtList, but each entry here is a key byte, a type
	/// id and the payload, so the tag alone does not tell the two layouts apart.
	/// </summary>
	public static int EncodeByteExtDict<T>(Dictionary<byte, T> dict, byte[] buffer, int offset) where T : IExtSerialisable
	{
		buffer[offset++] = LIST_EXT_VALUE;

		int numElem = dict.Count;
		offset = Encode(numElem, buffer, offset);
		
		foreach(KeyValuePair<byte, T> kvp in dict)
		{
			offset = Encode(kvp.Key, buffer, offset);
			offset = Encode(kvp.Value.byteTypeId, buffer, offset);
			offset = kvp.Value.Serialise(buffer, offset);
		}

		return offset;
	}

	public static int DecodeByteExtDict<T>(out Dictionary<byte, T> dict, byte[] buffer, int offset) where T : IExtSerialisable, new()
	{
		if (buffer[offset++] != LIST_EXT_VALUE)
		{
			throw new System.Exception("Expected LIST_EXT_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}

		int numElem = 0;
		offset = Decode(out numElem, buffer, offset);

		dict = new Dictionary<byte, T>();
		
		for (int i = 0; i < numElem; ++i)
		{
			byte key;
			offset = Decode(out key, buffer, offset);
			byte typeId = 0;
			offset = Decode(out typeId, buffer, offset);

			T obj = SerialiseFactory.Create<T>(typeId);
			offset = obj.Deserialise(buffer, offset);
			// Add throws if the same key byte appears twice.
			dict.Add(key, obj);
		}

		return offset;
	}
	#endregion

	#region ISERIALISABLE
	// Encode an instance of a class that isn't a monobehaviour or component (so just raw C# classes or structs)
	public static int EncodeObj(ISerialisable obj, byte[] buffer, int offset)
	{
		// Layout is INSTANCE_VALUE, then 1 and the object's payload, or 255 alone for null.
		buffer[offset++] = INSTANCE_VALUE;

		if(obj != null)
		{
			offset = Encode((byte)1, buffer, offset);
			offset = obj.Serialise(buffer, offset);
		}
		else
		{
			offset = Encode((byte)255, buffer, offset);
		}
		
		return offset;
	}

	/// <summary>
	/// Reads what EncodeObj wrote. On the null flag, obj becomes default(T), which for a struct T
	/// is its default value rather than null.
	/// </summary>
	public static int DecodeObj<T>(out T obj, byte[] buffer, int offset) where T : ISerialisable, new()
	{
		if (buffer[offset++] != INSTANCE_VALUE)
		{
			throw new System.Exception("Expected INSTANCE_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}

		byte flag = 0;
		offset = Decode(out flag, buffer, offset);
		if(flag != 0xFF)
		{
			obj = new T();
			offset = obj.Deserialise(buffer, offset);
		}
		else // it's null
		{
			obj = default(T);
		}
        return offset;
	}
	#endregion

	#region ENTITY
	public static int EncodeEntity(Entity entity, byte[] buffer, int offset)
	{
		// The entity is stored only as its uid after ENTITY_VALUE, with null written as -1 and no
		// separate flag byte.
		buffer[offset++] = ENTITY_VALUE;

		if(entity != null)
		{
			offset = Encode(entity.uid, buffer, offset);
		}
		else
		{
			offset = Encode(-1, buffer, offset);
		}
		
		return offset;
	}

	/// <summary>
	/// Returns the uid as stored, where -1 means the entity was null when encoded.
	/// </summary>
	public static int DecodeEntity(out int uid, byte[] buffer, int offset)
	{
		if (buffer[offset++] != ENTITY_VALUE)
		{
			throw new System.Exception("Expected ENTITY_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}

		offset = Decode(out uid, buffer, offset);

        return offset;
	}
	#endregion

	#region FLOORINTVECTOR2
	/// <summary>
	/// Tagged form of a coordinate. EncodeCoordLayerDict writes keys without this tag, so the
	/// tagged and untagged forms cannot be read with each other's decoder.
	/// </summary>
	public static int Encode(FloorIntVector2 obj, byte[] buffer, int offset)
	{
		buffer[offset++] = FLOORINTVECTOR_VALUE;
		offset = obj.Serialise(buffer, offset);
		return offset;
	}

	public static int Decode(out FloorIntVector2 obj, byte[] buffer, int offset)
	{
		if (buffer[offset++] != FLOORINTVECTOR_VALUE)
		{
			throw new System.Exception("Expected FLOORINTVECTOR_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}

		obj = new FloorIntVector2();
		offset = obj.Deserialise(buffer, offset);
		return offset;
	}
	#endregion

	#region EXT
	public static int Encode(IExtSerialisable obj, byte[] buffer, int offset)
	{
		// When obj is null, 255 is written where the type id would go. No IExtSerialisable may use
		// 255 as its byteTypeId, or it would decode as null with its payload left unread.
		buffer[offset++] = EXT_INSTANCE_VALUE;
		
		if(obj != null)
		{
			offset = Encode(obj.byteTypeId, buffer, offset);
			offset = obj.Serialise(buffer, offset);
		}
		else
		{
			offset = Encode((byte)255, buffer, offset);
		}
		
		return offset;
	}


	public static int Decode<T>(out T obj, byte[] buffer, int offset) where T : IExtSerialisable
	{
		if (buffer[offset++] != EXT_INSTANCE_VALUE)
		{
			throw new System.Exception("Expected EXT_INSTANCE_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}

		byte typeId = 0;
		offset = Decode(out typeId, buffer, offset);
        // Here 0xFF in the type id slot is the null marker, instead of a separate flag byte as in
        // the other nullable forms.
        if (typeId != 0xFF)
        {
            obj = SerialiseFactory.Create<T>(typeId);
            offset = obj.Deserialise(buffer, offset);
        }
        else
        {
            obj = default(T);
        }
		return offset;
	}
	#endregion

	#region FLOORTILELAYER
	public static int EncodeFloorTileLayer(FloorTileLayer layer, byte[] buffer, int offset)
	{
		// Same bytes as EncodeObj given the layer's ref: the tag, then 1 and the ref, or the tag
		// and 255. Only the ref is stored.
		buffer[offset++] = INSTANCE_VALUE;
		if(layer != null)
		{
			offset = Encode((byte)1, buffer, offset);
			offset = layer.GetRef().Serialise(buffer, offset);
		}
		else
		{
			offset = Encode((byte)255, buffer, offset);
		}
		return offset;
	}

	/// <summary>
	/// Reads what EncodeFloorTileLayer wrote, giving null on the 255 flag and a filled ref
	/// otherwise.
	/// </summary>
	public static int DecodeFloorTileLayer(out FloorTileLayerRef layerRef, byte[] buffer, int offset)
	{
		if (buffer[offset++] != INSTANCE_VALUE)
		{
			throw new System.Exception("Expected INSTANCE_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}
		byte flag = 0;
		offset = Decode(out flag, buffer, offset);
		if(flag != 0xff)
		{
			layerRef = new FloorTileLayerRef();
			offset = layerRef.Deserialise(buffer, offset);
		}
		else
		{
			layerRef = null;
		}
        return offset;
	}
	#endregion

	#region ITEM DICT
	public static int Encode(Dictionary<ItemID, int> dict, byte[] buffer, int offset)
	{
		buffer[offset++] = DICT_ITEMID_INT_VALUE;
		
		offset = Encode(dict.Count, buffer, offset);
		foreach(KeyValuePair<ItemID, int> kvp in dict)
		{
			// Keys are cast to byte, so an ItemID above 255 keeps only its low byte (300 becomes
			// 44) and reads back as a different key. Values are written with the int Encode.
			offset = Encode((byte)kvp.Key, buffer, offset);
			offset = Encode(kvp.Value, buffer, offset);
		}
		
		return offset;
	}

	public static int Decode(out Dictionary<ItemID, int> dict, byte[] buffer, int offset)
	{
		if (buffer[offset++] != DICT_ITEMID_INT_VALUE)
		{
			throw new System.Exception("Expected DICT_ITEMID_INT_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}
		
		int numElem = 0;
		offset = Decode(out numElem, buffer, offset);
		
		// The decoded dictionary compares keys with ItemIDComparer.instance instead of the default
		// comparer.
		dict = new Dictionary<ItemID, int>(ItemIDComparer.instance);
		for(int i = 0; i < numElem; ++i)
		{
			byte key;
			offset = Decode(out key, buffer, offset);
			int value;
			offset = Decode(out value, buffer, offset);
			
			dict.Add((ItemID)key, value);
		}
		return offset;
	}
	#endregion

	#region AMOUNT TYPE STUFF
	public static int Encode<T>(Dictionary<MapGenerationSettings.WaterAmountType, T> dict, byte[] buffer, int offset) where T : ISerialisable
	{
		// The decoder checks this same shared tag, so which dictionary is read depends on the
		// field order the caller follows. Each value goes through EncodeObj, so null values
		// survive a round trip.
		buffer[offset++] = DICT_ITEMID_INT_VALUE; // Close enough
		
		offset = Encode(dict.Count, buffer, offset);
		foreach(KeyValuePair<MapGenerationSettings.WaterAmountType, T> kvp in dict)
		{
			offset = Encode((byte)kvp.Key, buffer, offset);
			offset = EncodeObj(kvp.Value, buffer, offset);
		}
		
		return offset;
	}

	public static int Decode<T>(out Dictionary<MapGenerationSettings.WaterAmountType, T> dict, byte[] buffer, int offset) where T : ISerialisable, new()
	{
		if (buffer[offset++] != DICT_ITEMID_INT_VALUE)
		{
			throw new System.Exception("Expected DICT_ITEMID_INT_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}
		
		int numElem = 0;
		offset = Decode(out numElem, buffer, offset);
		
		dict = new Dictionary<MapGenerationSettings.WaterAmountType, T>();
		for(int i = 0; i < numElem; ++i)
		{
			byte key;
			offset = Decode(out key, buffer, offset);
			var value = default(T);
			// Each value carries its own INSTANCE_VALUE tag and null flag, so a null value comes
			// back as default(T).
			offset = DecodeObj(out value, buffer, offset);
			
			dict.Add((MapGenerationSettings.WaterAmountType)key, value);
		}
		return offset;
	}
	
	/// <summary>
	/// Same layout and tag as the WaterAmountType overload above, with FishAmountType keys cast to
	/// byte.
	/// </summary>
	public static int Encode<T>(Dictionary<MapGenerationSettings.FishAmountType, T> dict, byte[] buffer, int offset) where T : ISerialisable
	{
		buffer[offset++] = DICT_ITEMID_INT_VALUE; // Close enough
		
		offset = Encode(dict.Count, buffer, offset);
		foreach(KeyValuePair<MapGenerationSettings.FishAmountType, T> kvp in dict)
		{
			offset = Encode((byte)kvp.Key, buffer, offset);
			offset = EncodeObj(kvp.Value, buffer, offset);
		}

		return offset;
	}

	public static int Decode<T>(out Dictionary<MapGenerationSettings.FishAmountType, T> dict, byte[] buffer, int offset) where T : ISerialisable, new()
	{
		if (buffer[offset++] != DICT_ITEMID_INT_VALUE)
		{
			throw new System.Exception("Expected DICT_ITEMID_INT_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}
		
		int numElem = 0;
		offset = Decode(out numElem, buffer, offset);
		
		dict = new Dictionary<MapGenerationSettings.FishAmountType, T>();
		for(int i = 0; i < numElem; ++i)
		{
			byte key;
			offset = Decode(out key, buffer, offset);
			var value = default(T);
			offset = DecodeObj(out value, buffer, offset);
			
			dict.Add((MapGenerationSettings.FishAmountType)key, value);
		}
		return offset;
	}
	#endregion

	#region ITEM QTY STUFF
	public static int Encode(Dictionary<ItemID, bool> dict, byte[] buffer, int offset)
	{
		// Each entry is the key as one byte followed by the bool value.
		buffer[offset++] =  DICT_ITEMID_BOOL_VALUE;
		offset = Encode(dict.Count, buffer, offset);
		foreach(KeyValuePair<ItemID, bool> kvp in dict)
		{
			offset = Encode((byte)kvp.Key, buffer, offset);
			offset = Encode(kvp.Value, buffer, offset);
		}
		return offset;
	}

	public static int Decode(out Dictionary<ItemID, bool> dict, byte[] buffer, int offset)
	{
		if (buffer[offset++] != DICT_ITEMID_BOOL_VALUE)
		{
			throw new System.Exception("Expected DICT_ITEMID_BOOL_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}
		int numElem = 0;
		offset = Decode(out numElem, buffer, offset);
		dict = new Dictionary<ItemID, bool>(ItemIDComparer.instance);
		for(int i = 0; i < numElem; ++i)
		{
			byte key;
			offset = Decode(out key, buffer, offset);
			bool value;
			offset = Decode(out value, buffer, offset);
			dict.Add((ItemID)key, value);
		}
		return offset;
	}

	public static int Encode(Dictionary<Item.Category, bool> dict, byte[] buffer, int offset)
	{
		// Category keys are cast to byte, so only values up to 255 survive a round trip.
		buffer[offset++] =  DICT_ITEMCATEGORY_BOOL_VALUE;
		offset = Encode(dict.Count, buffer, offset);
		foreach(KeyValuePair<Item.Category, bool> kvp in dict)
		{
			offset = Encode((byte)kvp.Key, buffer, offset);
			offset = Encode(kvp.Value, buffer, offset);
		}
		return offset;
	}

	public static int Decode(out Dictionary<Item.Category, bool> dict, byte[] buffer, int offset)
	{
		if (buffer[offset++] != DICT_ITEMCATEGORY_BOOL_VALUE)
		{
			throw new System.Exception("Expected DICT_ITEMCATEGORY_BOOL_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}
		int numElem = 0;
		offset = Decode(out numElem, buffer, offset);
		// Keys are compared with ItemCategoryComparer.instance rather than the default comparer.
		dict = new Dictionary<Item.Category, bool>(ItemCategoryComparer.instance);
		for(int i = 0; i < numElem; ++i)
		{
			byte key;
			offset = Decode(out key, buffer, offset);
			bool value;
			offset = Decode(out value, buffer, offset);
			dict.Add((Item.Category)key, value);
		}
		return offset;
	}
	#endregion

	#region ITEM QTY STUFF2
	public static int Encode(Dictionary<Item.Category, int> dict, byte[] buffer, int offset)
	{
		// Each entry is the category byte followed by an int.
		buffer[offset++] =  DICT_ITEMCATEGORY_INT_VALUE;
		offset = Encode(dict.Count, buffer, offset);
		foreach(KeyValuePair<Item.Category, int> kvp in dict)
		{
			offset = Encode((byte)kvp.Key, buffer, offset);
			offset = Encode(kvp.Value, buffer, offset);
		}
		return offset;
	}

	public static int Decode(out Dictionary<Item.Category, int> dict, byte[] buffer, int offset)
	{
		if (buffer[offset++] != DICT_ITEMCATEGORY_INT_VALUE)
		{
			throw new System.Exception("Expected DICT_ITEMCATEGORY_INT_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}
		int numElem = 0;
		offset = Decode(out numElem, buffer, offset);
		dict = new Dictionary<Item.Category, int>(ItemCategoryComparer.instance);
		for(int i = 0; i < numElem; ++i)
		{
			byte key;
			offset = Decode(out key, buffer, offset);
			int value;
			offset = Decode(out value, buffer, offset);
			dict.Add((Item.Category)key, value);
		}
		return offset;
	}
	#endregion

	#region ITEM QTY STUFF3
	public static int Encode(Dictionary<BuildingActiveNeedsData.SatisfactionState, int> dict, byte[] buffer, int offset)
	{
		// Each entry is the SatisfactionState as one byte followed by its int count.
		buffer[offset++] =  DICT_ACTIVENEEDSTATE_INT_VALUE;
		offset = Encode(dict.Count, buffer, offset);
		foreach(KeyValuePair<BuildingActiveNeedsData.SatisfactionState, int> kvp in dict)
		{
			offset = Encode((byte)kvp.Key, buffer, offset);
			offset = Encode(kvp.Value, buffer, offset);
		}
		return offset;
	}

	public static int Decode(out Dictionary<BuildingActiveNeedsData.SatisfactionState, int> dict, byte[] buffer, int offset)
	{
		if (buffer[offset++] != DICT_ACTIVENEEDSTATE_INT_VALUE)
		{
			throw new System.Exception("Expected DICT_ACTIVENEEDSTATE_INT_VALUE at " + (offset-1) + " got '" + buffer[offset - 1] + "'");
		}
		int numElem = 0;
		offset = Decode(out numElem, buffer, offset);
		// Keys are compared with BuildingActiveNeedsDataSatisfactionStateComparer.instance.
		dict = new Dictionary<BuildingActiveNeedsData.SatisfactionState, int>(BuildingActiveNeedsDataSatisfactionStateComparer.instance);
		for(int i = 0; i < numElem; ++i)
		{
			byte key;
			offset = Decode(out key, buffer, offset);
			int value;
			offset = Decode(out value, buffer, offset);
			dict.Add((BuildingActiveNeedsData.SatisfactionState)key, value);
		}
		return offset;
	}
	#endregion
	#region FLOORVECTOR2
	/// <summary>
	/// Writes no tag byte, just x then y as floats, so the reader must already know a FloorVector2
	/// comes next.
	/// </summary>
	public static int Encode(FloorVector2 obj, byte[] buffer, int offset)
	{
		offset = Encode(obj.x, buffer, offset);
		offset = Encode(obj.y, buffer, offset);
		return offset;
	}

	public static int Decode(out FloorVector2 obj, byte[] buffer, int offset)
	{
		float x; float y = 0;
		offset = Decode(out x, buffer, offset);
		offset = Decode(out y, buffer, offset);
		obj = new FloorVector2(x, y);
		return offset;
	}
	#endregion
	
	public static int EncodeRotation(FloorIntVector2 rot, byte[] buffer, int offset)
	{
		// Stores a rotation as one untagged byte from ToRotationInt. DecodeRotation rebuilds it
		// with CreateFromRotationInt, so a round trip holds only if those two agree.
		return Encode((byte)rot.ToRotationInt(), buffer, offset);
	}

	public static int DecodeRotation(out FloorIntVector2 rot, byte[] buffer, int offset)
	{
		byte r = 0;
		offset = Decode(out r, buffer, offset);
		rot = FloorIntVector2.CreateFromRotationInt(r);
		return offset;
	}
	
	/// <summary>
	/// Only the low byte is kept in the default unchecked context: 300 becomes 44 and -1 becomes
	/// 255. DecodeByteToInt then returns a value from 0 to 255.
	/// </summary>
	public static int EncodeIntToByte(int id, byte[] buffer, int offset)
	{
		return Encode((byte)id, buffer, offset);
	}
	
	public static int DecodeByteToInt(out int id, byte[] buffer, int offset)
	{
		byte i = 0;
		offset = Decode(out i, buffer, offset);
		id = i;
		return offset;
	}
	
	/// <summary>
	/// Each enum encoder from here down writes one untagged byte, the cast value. The decoders cast
	/// back without checking that the value is a defined member.
	/// </summary>
	public static int Encode(EntityInfo.Type type, byte[] buffer, int offset)
	{
		return DataEncoder.Encode((byte)type, buffer, offset);
	}
	
	public static int Decode(out EntityInfo.Type type, byte[] buffer, int offset)
	{
		byte v = 0;
		offset = DataEncoder.Decode(out v, buffer, offset);
		type = (EntityInfo.Type)v;
		return offset;
	}
	
	public static int Encode(EntityDataComponent.TypeID type, byte[] buffer, int offset)
	{
		return DataEncoder.Encode((byte)type, buffer, offset);
	}
	
	public static int Decode(out EntityDataComponent.TypeID type, byte[] buffer, int offset)
	{
		byte v = 0;
		offset = DataEncoder.Decode(out v, buffer, offset);
		type = (EntityDataComponent.TypeID)v;
		return offset;
	}
	
	public static int Encode(LandRoute.RouteType type, byte[] buffer, int offset)
	{
		return DataEncoder.Encode((byte)type, buffer, offset);
	}
	
	public static int Decode(out LandRoute.RouteType type, byte[] buffer, int offset)
	{
		byte v = 0;
		offset = DataEncoder.Decode(out v, buffer, offset);
		type = (LandRoute.RouteType)v;
		return offset;
	}
	
	public static int Encode(PlayerFixedOverlayCoordEntry.DisplayType type, byte[] buffer, int offset)
	{
		return DataEncoder.Encode((byte)type, buffer, offset);
	}
	
	public static int Decode(out PlayerFixedOverlayCoordEntry.DisplayType type, byte[] buffer, int offset)
	{
		byte v = 0;
		offset = DataEncoder.Decode(out v, buffer, offset);
		type = (PlayerFixedOverlayCoordEntry.DisplayType)v;
		return offset;
	}
	
	public static int Encode(PlayerFixedOverlayCoordEntry.ColourType type, byte[] buffer, int offset)
	{
		return DataEncoder.Encode((byte)type, buffer, offset);
	}
	
	public static int Decode(out PlayerFixedOverlayCoordEntry.ColourType type, byte[] buffer, int offset)
	{
		byte v = 0;
		offset = DataEncoder.Decode(out v, buffer, offset);
		type = (PlayerFixedOverlayCoordEntry.ColourType)v;
		return offset;
	}
	
	public static int Encode(AnimalID id, byte[] buffer, int offset)
	{
		return DataEncoder.Encode((byte)id, buffer, offset);
	}
	
	public static int Decode(out AnimalID id, byte[] buffer, int offset)
	{
		byte i = 0;
		offset = DataEncoder.Decode(out i, buffer, offset);
		id = (AnimalID)i;
		return offset;
	}
	
	/// <summary>
	/// BoatID is written as a single untagged byte, like the enums above.
	/// </summary>
	public static int Encode(BoatID id, byte[] buffer, int offset)
	{
		return DataEncoder.Encode((byte)id, buffer, offset);
	}
}
