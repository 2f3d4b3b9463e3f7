/*
 * Opens a measuring device over USB or GPIB according to a DeviceSetting. The USB path builds the
 * VISA resource string "USB0::vendor::product::serial::INSTR" from the subclass's numbers, and
 * GPIB uses the configured address.
 */
namespace GraphLib
{
	public abstract class DeviceFactoryBase : DeviceFactory
	{
		public abstract string VenderNo { get; }
		public abstract string ProductNo { get; }

		protected DeviceSetting setting;

		public DeviceFactoryBase(DeviceSetting setting)
		{
			this.setting = setting;
		}

		public DeviceInterface open()
		{
			if (setting.useUSB) {
				return openFromUSB();
			} else {
				return openFromGPIB();
			}
		}

		public DeviceSetting Setting {
			get { return setting; }
			set { setting = value; }
		}

		public virtual VisaDevice openFromUSB()
		{
			return VisaDevice.Open("USB0::" + VenderNo + "::" + ProductNo + "::" + setting.usbSerialNo + "::INSTR");
		}

		public GPIBDevice openFromGPIB()
		{
			return GPIBDevice.Open(0, setting.gpibAddress, 0, 1, 0);
		}
	}
}
