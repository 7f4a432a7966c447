-- A panel's script: DoFile keeps the table it returns for the panel's GameObject.
local panel = {}

function panel:OnRefresh(count)
    self.count = count
end

return panel
