/*
 * Wraps the backend's attachment endpoints. Each method opens and disposes its own RestService,
 * and together they list an event's attachments by posting the event, fetch one attachment's bytes
 * by id, and request its download URL.
 */
using VELRILIO.ObleBex.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VELRILIO.ObleBex.App.Services
{
    public class AttachmentService
    {
        public async Task<List<AttachmentModel>> GetList(EventModel model)
        {
            using var service = new RestService();
            return await service.Post<EventModel, List<AttachmentModel>>(model, "AttachmentS");
        }

        public async Task<byte[]> GetAttachment(int id)
        {
            using var service = new RestService();
            return await service.Get("AttachmentS", id.ToString());
        }

        public async Task<string> GetDownloadUrl(int attachmentId)
        {
            using var service = new RestService();
            return await service.GetUrl("AttachmentS/generate", attachmentId.ToString());
        }
    }
}
