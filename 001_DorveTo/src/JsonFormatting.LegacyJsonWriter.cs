/*
 * Turns .NET values into JSON-style text and prepares request parameter maps for that step.
 * BuildRequestParameters copies a parameter dictionary into a new one, renaming keys through a
 * fixed alias table and storing null for one id-array entry when it is missing or empty.
 * SerializeValue tests the runtime type of a value from the most specific case to the most general
 * and writes the text into a StringBuilder. Elements of lists, dictionary entry values and
 * property values are each passed to eno.sih.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;

internal static partial class JsonFormatting
{
	internal sealed partial class JsonSerializer : JsonFormatting.SerializerBase
	{
		/// <summary>
		/// A null input, or one whose count helper reports zero, is returned as it is; otherwise
		/// the result is a new dictionary, not the caller's.
		/// </summary>
		private static IDictionary<string, object> BuildRequestParameters(IDictionary<string, object> parameters, string methodName)
		{
			if (parameters == null || elv.sev(parameters) == 0)
			{
				return parameters;
			}

			// Both of the first two pairs map to the same target name, so two different input keys
			// can end up under one output name; what happens then depends on
			// InstanceHolder119.mcq.
			Dictionary<string, string> aliases = egt.ruq(SingletonHolder165.kmw());
			emu.sgt(aliases, StringTable.GetErrorMessage(57667), StringTable.GetErrorMessage(57717));
			emu.sgt(aliases, StringTable.GetErrorMessage(59323), StringTable.GetErrorMessage(57717));
			emu.sgt(aliases, StringTable.GetErrorMessage(58848), StringTable.GetErrorMessage(58770));
			emu.sgt(aliases, StringTable.GetErrorMessage(58757), StringTable.GetErrorMessage(58809));
			emu.sgt(aliases, StringTable.GetErrorMessage(58704), StringTable.GetErrorMessage(58683));
			emu.sgt(aliases, StringTable.GetErrorMessage(58657), StringTable.GetErrorMessage(58583));
			emu.sgt(aliases, StringTable.GetErrorMessage(55303), StringTable.GetErrorMessage(57295));
			emu.sgt(aliases, StringTable.GetErrorMessage(57338), StringTable.GetErrorMessage(57320));
			emu.sgt(aliases, StringTable.GetErrorMessage(57239), StringTable.GetErrorMessage(57231));

			Dictionary<string, object> result = InstanceHolder118.CreateParameters(SingletonHolder165.kmw());
			string alias = null;
			IEnumerator<KeyValuePair<string, object>> enumerator = parameters.GetEnumerator();
			try
			{
				while (EnumeratorHasNext.icy(enumerator))
				{
					KeyValuePair<string, object> pair = enumerator.Current;
					// A key that is found in the alias table is replaced by its alias; any other
					// key passes through unchanged.
					string name = enm.sid(aliases, ekc.sbi(ref pair), ref alias) ? alias : ekc.sbi(ref pair);
					// For this one key (compared case-insensitively), a null value or a
					// zero-length int array is stored as null. A non-empty int array, for example
					// { 3 }, or a value of any other type goes on to the normal copy below.
					if (InstanceHolder145.meq(ekc.sbi(ref pair), StringTable.GetErrorMessage(56736), StringComparison.OrdinalIgnoreCase))
					{
						bool isEmpty;
						if (ekd.sbk(ref pair) != null)
						{
							int[] ids = ekd.sbk(ref pair) as int[];
							isEmpty = ids != null && ids.Length == 0;
						}
						else
						{
							isEmpty = true;
						}
						if (isEmpty)
						{
							InstanceHolder119.mcq(result, name, null);
							// Skipping the copy below keeps the key from being written a second
							// time.
							continue;
						}
					}
					InstanceHolder119.mcq(result, name, ekd.sbk(ref pair));
				}
			}
			finally
			{
				// The finally block releases the enumerator even if adding an entry throws.
				if (enumerator != null)
				{
					DisposableReleaser.ida(enumerator);
				}
			}
			return result;
		}

		/// <summary>
		/// The order of the tests matters: string is caught before the IEnumerable branch, since
		/// string implements IEnumerable. byte[] and int[] are caught before the general list
		/// branch so they get their own format, and the typed dictionary is caught before the plain
		/// IDictionary.
		/// </summary>
		private static string SerializeValue(object value)
		{
			if (value == null)
			{
				return StringTable.GetErrorMessage(51231);
			}

			string text = value as string;
			if (text != null)
			{
				return ComputerKeyFormatter.hzs(StringTable.GetErrorMessage(51217), enn.sif(text), StringTable.GetErrorMessage(51217));
			}

			if (value is bool)
			{
				bool flag = (bool)value;
				return flag ? StringTable.GetErrorMessage(51209) : StringTable.GetErrorMessage(51215);
			}

			bool isNumber = value is int || value is long || value is short || value is byte || value is uint
				|| value is ulong || value is decimal || value is double || value is float;
			if (isNumber)
			{
				// Numbers are formatted with the provider from CultureProvider2.hyy, not an
				// implicit current culture.
				return enp.sij(value, CultureProvider2.hyy());
			}

			if (value is DateTime)
			{
				DateTime date = (DateTime)value;
				return ComputerKeyFormatter.hzs(StringTable.GetErrorMessage(51217), SelfHolder476.jql(ref date, StringTable.GetErrorMessage(51202), CultureProvider2.hyy()), StringTable.GetErrorMessage(51217));
			}

			// A value whose runtime type passes this test is converted and then formatted with the
			// same provider as numbers.
			if (InstanceHolder130.mdm(SelfHolder547.jvx(value)))
			{
				return enq.sil(lc.ifg(value), CultureProvider2.hyy());
			}

			byte[] bytes = value as byte[];
			if (bytes != null)
			{
				return ComputerKeyFormatter.hzs(StringTable.GetErrorMessage(51217), SelfHolder309.jdp(bytes), StringTable.GetErrorMessage(51217));
			}

			int[] numbers = value as int[];
			if (numbers != null)
			{
				// An empty array returns a fixed string without allocating a builder.
				if (numbers.Length == 0)
				{
					return StringTable.GetErrorMessage(51200);
				}
				StringBuilder arrayBuilder = SelfHolder207.ivt();
				SelfHolder213.iwf(arrayBuilder, '[');
				// A comma goes before every element except the first, so { 1, 2, 3 } becomes
				// [1,2,3].
				for (int index = 0; index < numbers.Length; index++)
				{
					if (index > 0)
					{
						SelfHolder213.iwf(arrayBuilder, ',');
					}
					enr.sin(arrayBuilder, numbers[index]);
				}
				SelfHolder213.iwf(arrayBuilder, ']');
				return CommandTextBuilder.icm(arrayBuilder);
			}

			IDictionary<string, object> typedDictionary = value as IDictionary<string, object>;
			if (typedDictionary != null)
			{
				return ens.sip(typedDictionary);
			}

			IDictionary dictionary = value as IDictionary;
			if (dictionary != null)
			{
				StringBuilder dictionaryBuilder = SelfHolder207.ivt();
				SelfHolder213.iwf(dictionaryBuilder, '{');
				bool firstEntry = true;
				IDictionaryEnumerator entries = emq.sgl(dictionary);
				try
				{
					while (EnumeratorHasNext.icy(entries))
					{
						DictionaryEntry entry = (DictionaryEntry)EnumeratorCurrentProvider.ici(entries);
						// The firstEntry flag puts separators only between entries, never before
						// the first or after the last.
						if (!firstEntry)
						{
							SelfHolder213.iwf(dictionaryBuilder, ',');
						}
						firstEntry = false;
						// The key goes through ems.sgp and is escaped by enn.sif, then written
						// after a quote and followed by a fixed string before the value.
						SelfHolder375.jir(SelfHolder375.jir(SelfHolder213.iwf(dictionaryBuilder, '"'), enn.sif(ems.sgp(emr.sgn(ref entry)))), StringTable.GetErrorMessage(51263));
						SelfHolder375.jir(dictionaryBuilder, eno.sih(SlotHolder437.qnm(ref entry)));
					}
				}
				finally
				{
					IDisposable disposable = entries as IDisposable;
					if (disposable != null)
					{
						DisposableReleaser.ida(disposable);
					}
				}
				SelfHolder213.iwf(dictionaryBuilder, '}');
				return CommandTextBuilder.icm(dictionaryBuilder);
			}

			IEnumerable enumerable = value as IEnumerable;
			if (enumerable != null && !(value is string))
			{
				StringBuilder listBuilder = SelfHolder207.ivt();
				SelfHolder213.iwf(listBuilder, '[');
				bool firstItem = true;
				IEnumerator items = InstanceHolder287.mpo(enumerable);
				try
				{
					while (EnumeratorHasNext.icy(items))
					{
						object item = EnumeratorCurrentProvider.ici(items);
						if (!firstItem)
						{
							SelfHolder213.iwf(listBuilder, ',');
						}
						firstItem = false;
						SelfHolder375.jir(listBuilder, eno.sih(item));
					}
				}
				finally
				{
					IDisposable disposable = items as IDisposable;
					if (disposable != null)
					{
						DisposableReleaser.ida(disposable);
					}
				}
				SelfHolder213.iwf(listBuilder, ']');
				return CommandTextBuilder.icm(listBuilder);
			}

			Type type = SelfHolder547.jvx(value);
			// The property walk runs only when all three type tests pass. A type that fails them,
			// or one with no public instance properties, falls through to the quoted-text fallback
			// at the end.
			bool isObject = enj.shx(type) && !enh.sht(type) && eni.shv(type, TypeHandleResolver.hxk(typeof(string).TypeHandle));
			if (isObject)
			{
				PropertyInfo[] properties = enk.shz(type, BindingFlags.Instance | BindingFlags.Public);
				if (properties.Length != 0)
				{
					StringBuilder objectBuilder = SelfHolder207.ivt();
					SelfHolder213.iwf(objectBuilder, '{');
					bool firstProperty = true;
					foreach (PropertyInfo property in properties)
					{
						// A property is skipped if it fails this check, fails the next one, or
						// carries XmlIgnoreAttribute (inherited attributes included).
						if (!enl.sib(property))
						{
							continue;
						}
						if (enu.sit(ent.sir(property)))
						{
							continue;
						}
						if (env.siv(property, TypeHandleResolver.hxk(typeof(XmlIgnoreAttribute).TypeHandle), true).Length != 0)
						{
							continue;
						}
						object propertyValue;
						try
						{
							// A getter that throws only drops that property. firstProperty stays
							// unchanged in that case, so no stray comma is written.
							propertyValue = ema.sff(property, value);
						}
						catch
						{
							continue;
						}
						if (!firstProperty)
						{
							SelfHolder213.iwf(objectBuilder, ',');
						}
						firstProperty = false;
						SelfHolder375.jir(SelfHolder375.jir(SelfHolder213.iwf(objectBuilder, '"'), enn.sif(SlotHolder122.ppe(property))), StringTable.GetErrorMessage(51263));
						SelfHolder375.jir(objectBuilder, eno.sih(propertyValue));
					}
					SelfHolder213.iwf(objectBuilder, '}');
					return CommandTextBuilder.icm(objectBuilder);
				}
			}

			// As a last resort, the value's text form is escaped and wrapped in the same delimiter
			// used for strings.
			return ComputerKeyFormatter.hzs(StringTable.GetErrorMessage(51217), enn.sif(CommandTextBuilder.icm(value)), StringTable.GetErrorMessage(51217));
		}
	}
}
